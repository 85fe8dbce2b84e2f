// Stand-in for the Unity engine's Resources: objects registered with EngineLoop, or files under EngineLoop.ResourcesPath.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return EngineLoop.LoadResource(path); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = EngineLoop.LoadResource(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
