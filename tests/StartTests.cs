/*
 * Boots the "Boot" scene and, two frames later, checks that app initialization has filled the
 * asset registry, set the gifting change-event factory, initialized bundle packs, made the
 * constants available and given the energy model the constants as its data source.
 */
using System.IO;
using Belsavel.BundlePacks;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Social;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootSceneStartsTheGameThroughAppInit()
		{
			EngineLoop.Reset();
			EngineLoop.ResourcesPath = Path.Combine(System.AppContext.BaseDirectory, "../../../../src/Resources");
			Program.RegisterBootScene();
			Application.LoadLevel("Boot");
			EngineLoop.RunFrames(2);
			Assert.Equal("piece_match_0", AssetRegistry.Instance.GetAssetName("PIECE_MATCH_0"));
			Assert.IsType<AppFBGiftingModelChangeEventFactory>(Singleton<FBGiftingModel>.Instance.changeEventFactory);
			Assert.True(BundlePacksManager.Instance.Initialized);
			Assert.True(AppConstants.IsAvailable());
			Assert.Same(AppConstants.Instance, GameContextModel<IUserInfoMessage, Belsavel.Energy.EnergyManager>.Instance.dataSource);
		}
	}
}
