// Stand-in for the Unity engine's HideInInspector inspector attribute.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspectorAttribute : System.Attribute { }
}
