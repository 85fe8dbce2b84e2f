// Stand-in for the Unity engine's Material: a named material with no shader data.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}
}
