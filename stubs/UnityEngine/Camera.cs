// Stand-in for the Unity engine's Camera: renders nothing; it can be enabled and disabled.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
