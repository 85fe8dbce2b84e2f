// Stand-in for the Unity engine's immediate-mode GUI: only the matrix that scales it.
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
	}
}
