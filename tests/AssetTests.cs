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
	}
}
