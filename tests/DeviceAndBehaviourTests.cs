using Belsavel.Core;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	public class DeviceAndBehaviourTests
	{
		[Fact]
		public void DeviceNotificationsUseTheDefaultVariantOffAndroid()
		{
			Assert.IsType<DeviceNotificationsDefault>(DeviceNotifications.Instance);
		}

		[Fact]
		public void SuicideBehaviourRemovesItsObjectAfterTheFirstFrame()
		{
			EngineLoop.Reset();
			var marker = new GameObject("inspector marker");
			marker.AddComponent<SuicideBehaviour>();
			Assert.True(marker != null);
			EngineLoop.RunFrame();
			Assert.True(marker == null);
		}

		[Fact]
		public void AlphaFadeWaitsHalfASecondThenTintsAndFades()
		{
			EngineLoop.Reset();
			var go = new GameObject("fading");
			go.AddComponent<MeshRenderer>();
			go.AddComponent<AlphaFade>();
			EngineLoop.RunUntil(() => Time.time >= 0.45f);
			Assert.Equal(1f, go.GetComponent<Renderer>().material.color.a);
			EngineLoop.RunFrames(3);
			Color c = go.GetComponent<Renderer>().material.color;
			Assert.Equal(0.6f, c.r);
			Assert.True(c.a < 1f);
			Assert.Equal(1.5f * Time.time, go.transform.localScale.x, 3);
		}
	}
}
