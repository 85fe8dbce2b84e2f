// Stand-in for the Unity engine's Input: keys pressed this frame are set with PressKey (stand-in only).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<KeyCode, int> _pressed = new Dictionary<KeyCode, int>();

		public static void PressKey(KeyCode key) { _pressed[key] = EngineLoop.frameCount + 1; }
		public static bool GetKeyDown(KeyCode key) { return _pressed.TryGetValue(key, out int frame) && frame == EngineLoop.frameCount; }
	}
}
