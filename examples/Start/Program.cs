// Starts the game through AppInit, with the stand-in engine doing the engine's part: it loads a
// boot scene holding the app's settings, the shared start and AppInit, then runs frames until
// the shared start has handed on to AppInit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.Game;
using UnityEngine;

public static partial class Program
{
	/// <summary>
	/// The boot scene as the engine builds it; tests/StartTests.cs starts the game through it too.
	/// </summary>
	public static void RegisterBootScene()
	{
		EngineLoop.RegisterScene("Boot", () =>
		{
			var boot = new GameObject("Boot");
			boot.AddComponent<AppConfig>().ServerUrl = ServerAddress;
			boot.AddComponent<SharedInit>();
			boot.AddComponent<AppInit>();
			AppConstants constants = boot.AddComponent<AppConstants>();
			constants.propertyName = "appConstants";
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "appConstants", new AppConstantsMessage() } });
		});
	}

	/// <summary>
	/// Does the build's and the content server's part for assets: registers the Resources
	/// tables (bootstrap dependency manifest, bundled server table, client table) and writes the
	/// server's dependency manifest, location table and bundles into contentFolder, where
	/// DownloadManager finds them. Before login only "registry" (in Resources) is known; the
	/// downloaded table adds "piece" in the bundle "pieces", which depends on "shared". Each of
	/// resourcePrefabs is listed as an asset in Resources under its own name.
	/// </summary>
	public static void WriteAssetContent(string contentFolder, params string[] resourcePrefabs)
	{
		byte[] dependencies = Bundle("AssetBundleManifest", Encoding.UTF8.GetBytes("pieces 000000000000000000000000000000a1 shared\nshared 000000000000000000000000000000a2"));
		var registry = new AssetMetaInfoMessage("registry", "AssetRegistry", "Resources", "", null, new byte[] { 1 });
		var piece = new AssetMetaInfoMessage("piece", "piece_match_0.prefab", "pieces", "bundles/pieces", null, new byte[] { 2 });
		var shared = new AssetMetaInfoMessage("shared", "shared", "shared", "bundles/shared", null, new byte[] { 3 });
		var resources = new List<AssetMetaInfoMessage> { registry };
		foreach (string prefab in resourcePrefabs) resources.Add(new AssetMetaInfoMessage(prefab, prefab, "Resources", "", null, new byte[] { 4 }));
		byte[] clientTable = Table(resources.ToArray());
		EngineLoop.RegisterResource("androidBootstrapDependencyManifest", () => new TextAsset(dependencies));
		EngineLoop.RegisterResource("Manifest/androidAssetBundleManifest", () => new TextAsset(clientTable));
		EngineLoop.RegisterResource("Manifest/resourceManifest_pb", () => new TextAsset(clientTable));
		Directory.CreateDirectory(Path.Combine(contentFolder, "bundles"));
		File.WriteAllBytes(Path.Combine(contentFolder, "Android"), dependencies);
		File.WriteAllBytes(Path.Combine(contentFolder, "assetBundleManifest_pb"), Bundle("assetBundleManifest_pb.bytes", Table(resources.Concat(new[] { piece, shared }).ToArray())));
		File.WriteAllBytes(Path.Combine(contentFolder, "bundles", "pieces"), Bundle("piece_match_0.prefab", new byte[0]));
		File.WriteAllBytes(Path.Combine(contentFolder, "bundles", "shared"), Bundle("shared", new byte[0]));
		DownloadManager.Instance.contentUrl = "file://" + contentFolder;
	}

	static byte[] Table(params AssetMetaInfoMessage[] entries)
	{
		var table = new AssetMetaInfoDictionaryMessage();
		foreach (AssetMetaInfoMessage entry in entries) table.data[entry.assetName] = entry;
		return table.Serialize();
	}

	static byte[] Bundle(string entryName, byte[] data)
	{
		var stream = new MemoryStream();
		using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
		using (Stream entry = archive.CreateEntry(entryName).Open()) entry.Write(data, 0, data.Length);
		return stream.ToArray();
	}

	/// <summary>
	/// Loads "registry" from Resources after the bootstrap tables, lets a login's system data
	/// version start the download of the server tables, then loads "piece" while its bundles
	/// download. Returns the two loaded assets' names.
	/// </summary>
	public static string[] LoadAssetsBothWays(string contentFolder)
	{
		WriteAssetContent(contentFolder);
		AssetManager.Instance.InitializeBeforeLogin();
		AssetLoadRequest registry = AssetManager.Instance.LoadAsset("registry");
		GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "SystemDataVersion", "1" } });
		EngineLoop.RunUntil(() => { Thread.Sleep(1); return AssetManager.Instance.HasLoadedServerManifest; });
		AssetLoadRequest piece = AssetManager.Instance.LoadAsset("piece");
		EngineLoop.RunUntil(() => piece.IsFinished);
		return new[] { registry.Asset<UnityEngine.Object>()?.name, piece.Asset<UnityEngine.Object>()?.name };
	}

	static void Main()
	{
		EngineLoop.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "../../../../../src/Resources");
		using var server = new StandIns.GameServer();
		ServerAddress = server.Address;
		RegisterBootScene();
		bool started = false;
		SharedInit.OnSharedInitFinished += () => started = true;
		Application.LoadLevel("Boot");
		EngineLoop.RunUntil(() => started, 10);
		EngineLoop.RunFrames(2);
		Console.WriteLine(started ? "Belsavel started through AppInit; PIECE_MATCH_0 shows " + Belsavel.Core.AssetRegistry.Instance.GetAssetName("PIECE_MATCH_0") + "." : "Belsavel did not start.");
		string[] assets = LoadAssetsBothWays(Path.Combine(Path.GetTempPath(), "belsavel-content"));
		Console.WriteLine("Assets loaded from Resources and from a downloaded bundle: " + string.Join(", ", assets) + ".");
		RunServerJobs(server);
		RunScreens();
		RunLevel();
	}
}
