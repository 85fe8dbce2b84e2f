// Stand-in for the Unity engine's Time: game time advanced by EngineLoop, one fixed frame length per frame.
namespace UnityEngine
{
	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();

		public static float timeScale = 1f;
		public static float time { get { return EngineLoop.time; } }
		public static float deltaTime { get { return EngineLoop.FrameTime * timeScale; } }
		public static int frameCount { get { return EngineLoop.frameCount; } }
		public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
	}
}
