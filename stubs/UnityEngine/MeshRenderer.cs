// Stand-in for the Unity engine's MeshRenderer: a Renderer of a mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
