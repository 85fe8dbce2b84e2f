// Stand-in for the Unity engine's Tooltip inspector attribute.
namespace UnityEngine
{
	public class TooltipAttribute : System.Attribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}
}
