// Stand-in for the Unity engine's Texture.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
}
