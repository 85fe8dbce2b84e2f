// Stand-in for the Unity engine's Range inspector attribute.
namespace UnityEngine
{
	public class RangeAttribute : System.Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
