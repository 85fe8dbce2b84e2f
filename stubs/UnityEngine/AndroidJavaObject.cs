// Stand-in for the Unity engine's AndroidJavaObject: there is no Java VM off an Android device,
// so creating one fails as it does in the engine's editor.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw new InvalidOperationException("AndroidJavaObject " + className + " needs an Android device.");
		}

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
}
