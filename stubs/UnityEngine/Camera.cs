// Stand-in for the Unity engine's Camera: nothing is rendered.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}
}
