// Stand-in for the Unity engine's MeshFilter.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}
}
