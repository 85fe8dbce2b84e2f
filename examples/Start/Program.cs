// Starts the game through AppInit, with the stand-in engine doing the engine's part: it loads a
// boot scene holding the app's settings, the shared start and AppInit, then runs frames until
// the shared start has handed on to AppInit.
using System;
using System.Collections.Generic;
using System.IO;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.Game;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The boot scene as the engine builds it; tests/StartTests.cs starts the game through it too.
	/// </summary>
	public static void RegisterBootScene()
	{
		EngineLoop.RegisterScene("Boot", () =>
		{
			var boot = new GameObject("Boot");
			boot.AddComponent<AppConfig>();
			boot.AddComponent<SharedInit>();
			boot.AddComponent<AppInit>();
			AppConstants constants = boot.AddComponent<AppConstants>();
			constants.propertyName = "appConstants";
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "appConstants", new AppConstantsMessage() } });
		});
	}

	static void Main()
	{
		EngineLoop.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "../../../../../src/Resources");
		RegisterBootScene();
		bool started = false;
		SharedInit.OnSharedInitFinished += () => started = true;
		Application.LoadLevel("Boot");
		EngineLoop.RunUntil(() => started, 10);
		EngineLoop.RunFrames(2);
		Console.WriteLine(started ? "Belsavel started through AppInit; PIECE_MATCH_0 shows " + Belsavel.Core.AssetRegistry.Instance.GetAssetName("PIECE_MATCH_0") + "." : "Belsavel did not start.");
	}
}
