/*
 * Tests small device and behaviour helpers: the notification variant chosen off Android, a
 * behaviour that removes its own object, a fade with a delay, GUI scaling, a layer bit, thumbnail
 * URLs, a light effect and objects kept across a scene load. Each test that touches the scene
 * resets EngineLoop first.
 */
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
			// Off Android, the notification singleton is expected to be the default variant.
			Assert.IsType<DeviceNotificationsDefault>(DeviceNotifications.Instance);
		}

		[Fact]
		public void SuicideBehaviourRemovesItsObjectAfterTheFirstFrame()
		{
			EngineLoop.Reset();
			var marker = new GameObject("inspector marker");
			marker.AddComponent<SuicideBehaviour>();
			// The comparison with null uses the engine's object equality, so the same reference
			// reads as null once its object has been destroyed.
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
			// Up to 0.45 seconds of game time the fade has not started, so the material's alpha is
			// still 1.
			EngineLoop.RunUntil(() => Time.time >= 0.45f);
			Assert.Equal(1f, go.GetComponent<Renderer>().material.color.a);
			EngineLoop.RunFrames(3);
			Color c = go.GetComponent<Renderer>().material.color;
			// A few frames later the colour is expected to be tinted to a red of 0.6 with alpha
			// below 1, and the x scale to equal 1.5 times the game time, to three decimal places.
			Assert.Equal(0.6f, c.r);
			Assert.True(c.a < 1f);
			Assert.Equal(1.5f * Time.time, go.transform.localScale.x, 3);
		}

		[Fact]
		public void SmallHelpersScaleTheGuiPickALayerBitBuildThumbnailUrlsAndKeepObjectsAcrossScenes()
		{
			EngineLoop.Reset();
			GUIUtils.ScaleGUIMatrixWithReferenceResolution(new Vector2(360, 640));
			// Against the 360 by 640 reference resolution, the expected GUI scale here is 2.
			Assert.Equal(2f, GUI.matrix.scale.x);
			// The mask's value is a single bit, shifted to the position of the named layer.
			Assert.Equal(1 << LayerMask.NameToLayer("UI"), new LayerMaskSingle { layerName = "UI" }.value);
			var models = new GameObject("Models");
			models.AddComponent<Belsavel.Core.AppConstants.SharedConstants>().propertyName = "appConstants";
			models.AddComponent<Belsavel.Core.GameContext.GameContextCdn>().propertyName = "GameContext";
			var shared = new Belsavel.Core.AppConstants.SharedConstantsMessage { crossPromoQuestThumbnailImagePath = "http://cdn/thumbs/" };
			Belsavel.Core.GameContext.GameContextController.Instance.UpdateGameContext(new System.Collections.Generic.Dictionary<string, object> { { "appConstants", new Belsavel.Game.AppConstantsMessage { sharedConstants = shared } } });
			// A bare file name gets the CDN path from the shared constants plus a query string,
			// while a full URL is returned unchanged.
			Assert.Equal("http://cdn/thumbs/quest.png?v=1&x=1", LegacyImageUtils.CrossPromoQuestThumbnailImageUrlWithFileName("quest.png"));
			Assert.Equal("http://cdn/thumbs/quest.png", LegacyImageUtils.CrossPromoQuestThumbnailImageUrlWithFileName("http://cdn/thumbs/quest.png"));
			var kept = new GameObject("Kept");
			kept.AddComponent<DontDestroyOnLoad>();
			var lit = new GameObject("Lit", typeof(Light));
			// color2 is set through EngineLoop.SetSerializedField rather than by a member access;
			// ten frames later the light's red channel is expected to be above 0.
			EngineLoop.SetSerializedField(lit.AddComponent<FiddleWithLight>(), "color2", Color.white);
			EngineLoop.RunFrames(10);
			Assert.True(lit.GetComponent<Light>().color.r > 0f);
			// Loading another level is expected to destroy objects without DontDestroyOnLoad,
			// while the marked object survives.
			Application.LoadLevel("Other");
			Assert.True(kept != null);
			Assert.True(lit == null);
		}
	}
}
