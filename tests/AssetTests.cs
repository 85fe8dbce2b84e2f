using System.Collections.Generic;
using System.IO;
using Belsavel.Core;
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
			IntegrationTest.Result = null;
			var go = new GameObject("deserialization test");
			go.AddComponent<DeserializationTestComponent>();
			EngineLoop.RunFrame();
			Assert.True(IntegrationTest.Result);
			string manifests = Path.Combine(Application.persistentDataPath, "Resources", "Manifest");
			Assert.NotEmpty(Directory.GetFiles(manifests));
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
			Assert.True(download.MoveNext());
			download.StartRequest();
			Assert.False(download.MoveNext());
			Assert.Equal(new byte[] { 1, 2, 3 }, download.GetAsset<byte[]>());
			Assert.Equal(3, download.GetAsset<AssetBundle>().bytes.Length);
			download.CancelRequest();
			Assert.Null(download.GetAsset<byte[]>());
			Assert.Equal("This request was canceled", download.Error);
			var missing = new Download(path + ".missing");
			missing.StartRequest();
			Assert.NotNull(missing.Error);
			Assert.Null(missing.GetAsset<byte[]>());
		}

		static AssetMetaInfoMessage Info(string location, byte md5)
		{
			return new AssetMetaInfoMessage("piece", "pieces/piece", "pieces", location, null, new byte[] { md5 });
		}

		[Fact]
		public void LocationMergeKeepsTheClientCopyOnlyWhenItsMd5Matches()
		{
			var bundles = new AssetBundleManifest();
			bundles.dependencies["pieces"] = new[] { "shared" };
			var server = new Dictionary<string, AssetMetaInfoMessage> { { "same", Info("server", 1) }, { "changed", Info("server", 2) }, { "new", Info("server", 3) } };
			var client = new Dictionary<string, AssetMetaInfoMessage> { { "same", Info("client", 1) }, { "changed", Info("client", 9) } };
			AssetManifest manifest = AssetManifestFactory.MakeAssetManifest(bundles);
			manifest.UpdateLocationManifest(server, client);
			Assert.Equal("client", manifest.AssetMetaInfoForAssetKey("same").bundleLocation);
			Assert.Equal("server", manifest.AssetMetaInfoForAssetKey("changed").bundleLocation);
			Assert.Equal("server", manifest.AssetMetaInfoForAssetKey("new").bundleLocation);
			Assert.Equal(new[] { "shared" }, manifest.AssetBundleDependencies("pieces"));
			var editor = new AssetManifestEditor(bundles);
			editor.UpdateLocationManifest(server, client);
			Assert.Equal("client", editor.AssetMetaInfoForAssetKey("changed").bundleLocation);
		}
	}
}
