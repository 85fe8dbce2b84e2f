// Stand-in for the Unity engine's SerializeField inspector attribute.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeFieldAttribute : System.Attribute { }
}
