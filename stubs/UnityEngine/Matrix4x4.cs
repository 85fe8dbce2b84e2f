// Stand-in for the Unity engine's Matrix4x4: only the scale of a TRS matrix is kept (for GUI scaling).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public Vector3 translation;
		public Quaternion rotation;
		public Vector3 scale;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { translation = pos, rotation = q, scale = s }; }
	}
}
