using System.IO;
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
	}
}
