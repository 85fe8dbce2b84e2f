// Stand-in for the Unity engine's AudioClip: nothing is played.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
