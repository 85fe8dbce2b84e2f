// Stand-in for the Unity engine's Renderer: nothing is drawn; it holds its material, sorting layer and enabled flag.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public string sortingLayerName = "Default";
	}
}
