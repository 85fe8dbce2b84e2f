// Stand-in for the Unity engine's Application: platform, data path, frame rate and level loading.
namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string productName = "Belsavel";

		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { System.IO.Directory.CreateDirectory(EngineLoop.PersistentDataPath); return EngineLoop.PersistentDataPath; } }
		public static string loadedLevelName { get { return EngineLoop.LoadedScene; } }

		public static void LoadLevel(string name) { EngineLoop.LoadScene(name, false); }
		public static void LoadLevelAdditive(string name) { EngineLoop.LoadScene(name, true); }
	}
}
