// Stand-in for the Unity engine's Header inspector attribute.
namespace UnityEngine
{
	public class HeaderAttribute : System.Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
}
