using System.Collections.Generic;
using System.IO;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Test;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	public class AssetTests
	{
		[Fact]
		public void DeserializationComparisonPassesAndDeletesItsFiles()
		{
			EngineLoop.Reset();
			// Clearing Result matters because it is static, so an outcome left by another test
			// cannot make the assert below pass.
			IntegrationTest.Result = null;
			var go = new GameObject("deserialization test");
			go.AddComponent<DeserializationTestComponent>();
			// A single frame has to be enough for the component to run its comparison and report
			// through IntegrationTest, setting Result to true.
			EngineLoop.RunFrame();
			Assert.True(IntegrationTest.Result);
			string manifests = Path.Combine(Application.persistentDataPath, "Resources", "Manifest");
			Assert.NotEmpty(Directory.GetFiles(manifests));
			// Destroying the object and running one more frame is expected to delete every file
			// the component wrote under the manifest folder.
			Object.Destroy(go);
			EngineLoop.RunFrame();
			Assert.Empty(Directory.GetFiles(manifests));
		}

		[Fact]
		public void BundleDownloadServesTheFileUntilCanceled()
		{
			string path = Path.GetTempFileName();
			File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
			var download = new AssetBundleDownload("file://" + path, 4);
			// MoveNext is true while the request has not started; once started, the WWW stub
			// finishes at once, so the next MoveNext is already false.
			Assert.True(download.MoveNext());
			download.StartRequest();
			Assert.False(download.MoveNext());
			Assert.Equal(new byte[] { 1, 2, 3 }, download.GetAsset<byte[]>());
			Assert.Equal(3, download.GetAsset<AssetBundle>().bytes.Length);
			// After cancelling, the download gives no asset and reports a fixed error text instead
			// of the file's bytes.
			download.CancelRequest();
			Assert.Null(download.GetAsset<byte[]>());
			Assert.Equal("This request was canceled", download.Error);
			// For a missing file, the WWW stub catches the read exception and keeps its message as
			// the error, so the download has an error and no bytes.
			var missing = new Download(path + ".missing");
			missing.StartRequest();
			Assert.NotNull(missing.Error);
			Assert.Null(missing.GetAsset<byte[]>());
		}

		/// <summary>
		/// The location argument becomes the meta info's bundleLocation, and the single md5 byte is
		/// what the merge compares between server and client.
		/// </summary>
		static AssetMetaInfoMessage Info(string location, byte md5)
		{
			return new AssetMetaInfoMessage("piece", "pieces/piece", "pieces", location, null, new byte[] { md5 });
		}

		[Fact]
		public void LocationMergeKeepsTheClientCopyOnlyWhenItsMd5Matches()
		{
			var bundles = new AssetBundleManifest();
			bundles.dependencies["pieces"] = new[] { "shared" };
			// The server lists three keys; the client matches "same" by md5 (1 and 1), differs on
			// "changed" (9 against 2) and lacks "new".
			var server = new Dictionary<string, AssetMetaInfoMessage> { { "same", Info("server", 1) }, { "changed", Info("server", 2) }, { "new", Info("server", 3) } };
			var client = new Dictionary<string, AssetMetaInfoMessage> { { "same", Info("client", 1) }, { "changed", Info("client", 9) } };
			AssetManifest manifest = AssetManifestFactory.MakeAssetManifest(bundles);
			// Before UpdateLocationManifest runs, a key has no meta info at all.
			Assert.Null(manifest.AssetMetaInfoForAssetKey("same"));
			manifest.UpdateLocationManifest(server, client);
			Assert.Equal("client", manifest.AssetMetaInfoForAssetKey("same").bundleLocation);
			Assert.Equal("server", manifest.AssetMetaInfoForAssetKey("changed").bundleLocation);
			Assert.Equal("server", manifest.AssetMetaInfoForAssetKey("new").bundleLocation);
			Assert.Equal(new[] { "shared" }, manifest.AssetBundleDependencies("pieces"));
			// The editor manifest keeps the client entry for "changed" even though its md5
			// differs, unlike the runtime manifest checked above.
			var editor = new AssetManifestEditor(bundles);
			editor.UpdateLocationManifest(server, client);
			Assert.Equal("client", editor.AssetMetaInfoForAssetKey("changed").bundleLocation);
		}

		static string StartAssets()
		{
			EngineLoop.Reset();
			// The path climbs four folders from the test binaries to the project's src/Resources
			// folder.
			EngineLoop.ResourcesPath = Path.Combine(System.AppContext.BaseDirectory, "../../../../src/Resources");
			string content = Path.Combine(Path.GetTempPath(), "belsavel-test-content");
			if (Directory.Exists(content)) Directory.Delete(content, true);
			return content;
		}

		[Fact]
		public void AssetManagerLoadsFromResourcesThenFromADownloadedBundle()
		{
			// The expected names are the registry loaded from Resources, then the piece prefab
			// taken from the downloaded bundle.
			string[] names = Program.LoadAssetsBothWays(StartAssets());
			Assert.Equal(new[] { "AssetRegistry", "piece_match_0" }, names);
			Assert.True(AssetManager.Instance.IsAssetDownloaded("piece"));
		}

		[Fact]
		public void AssetLoadsRefuseUnknownKeysAndCancelWhenADependencyFails()
		{
			string content = StartAssets();
			Program.WriteAssetContent(content);
			// A load before InitializeBeforeLogin returns a request that carries an error rather
			// than throwing.
			Assert.Equal("Trying to load an asset before the asset manager is initialized", AssetManager.Instance.LoadAsset("registry").Error);
			AssetManager.Instance.InitializeBeforeLogin();
			Assert.StartsWith("The asset was not found in the location manifest.", AssetManager.Instance.LoadAsset("piece").Error);
			// Setting SystemDataVersion starts the server manifest load; the loop sleeps a
			// millisecond each frame so background work can finish.
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "SystemDataVersion", "1" } });
			EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(1); return AssetManager.Instance.HasLoadedServerManifest; });
			Assert.StartsWith("Asset is not on client", AssetManager.Instance.LoadAsset("piece", false).Error);
			// Removing the "shared" bundle, which "piece" depends on, makes both loads fail
			// together with the same cancel error and no asset.
			File.Delete(Path.Combine(content, "bundles", "shared"));
			AssetLoadRequest first = AssetManager.Instance.LoadAsset("piece");
			AssetLoadRequest second = AssetManager.Instance.LoadAsset("piece");
			EngineLoop.RunUntil(() => first.IsFinished && second.IsFinished, 100);
			Assert.Equal("Error: Canceled before delayed load request started", first.Error);
			Assert.Equal(first.Error, second.Error);
			Assert.Null(first.Asset<Object>());
		}

		[Fact]
		public void PrefabLoaderPlacesTheLoadedPrefabThenReusesThePooledInstance()
		{
			Program.LoadAssetsBothWays(StartAssets());
			var first = new GameObject("first");
			GameObject loaded = null;
			// The prefab is loaded asynchronously, so the frames keep running until the callback
			// hands over the instance.
			PrefabLoader.InstantiateOnObject(first, "piece", instance => loaded = instance);
			EngineLoop.RunUntil(() => loaded != null, 10);
			Assert.Same(first.transform, loaded.transform.parent);
			// Pooling the instance deactivates it; the next InstantiateOnObject for the same key
			// returns that same object at once, active again and moved under the new parent.
			ObjectPool.Instance.AddObject(loaded, "piece", 1);
			Assert.False(loaded.activeSelf);
			var second = new GameObject("second");
			GameObject reused = null;
			PrefabLoader.InstantiateOnObject(second, "piece", instance => reused = instance);
			Assert.Same(loaded, reused);
			Assert.True(reused.activeInHierarchy);
			Assert.Same(second.transform, reused.transform.parent);
		}
	}
}
