// Stand-in for the Unity engine's ScriptableObject: a data object that is not part of a scene.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}
}
