// Stand-in for the Unity engine's Renderer: its material, sorting and enabled flag; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material _material;

		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Material sharedMaterial { get { return _material; } set { _material = value; } }
		public Material material
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}

		internal override void ResetEngineState(GameObject newOwner)
		{
			base.ResetEngineState(newOwner);
			if (_material != null) _material = new Material(_material);
		}
	}
}
