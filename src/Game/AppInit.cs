/*
 * On Awake, installs the app's reward factory and subscribes to the shared-initialisation event.
 * When that event fires, it caps the frame rate on low-end devices, installs the level-progress
 * and gifting factories, and then initialises assets, social utilities, quests and bundle packs in
 * a fixed order.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.BundlePacks;
using Belsavel.Game.Quests;
using Belsavel.Puzzle;
using Belsavel.Rewards;
using Belsavel.Social;

namespace Belsavel.Game
{
    public class AppInit : MonoBehaviour
    {
        void Awake() {
            RewardFactoryManager.SetFactory(new AppRewardFactory());
            SharedInit.OnSharedInitFinished += SharedInitFinishedCallback;
        }

        /// <summary>
        /// Unsubscribing keeps the event from calling back into a destroyed component.
        /// </summary>
        void OnDestroy() {
            SharedInit.OnSharedInitFinished -= SharedInitFinishedCallback;
        }

        void SharedInitFinishedCallback() {
        	if (DeviceUtils.Instance.IsLowEndDevice) {
        		Application.targetFrameRate = 20;
        	}

            GameContextModel<IPuzzleUserInfoMessage, PuzzleLevelProgressDictionary>.Instance.LevelProgressFactory = new AppLevelProgressFactory();

            AssetRegistry.Instance.Initialize();
            SocialPlatformUtils.Instance.Initialize();
            Singleton<AppQuestListener>.Instance.Initialize();
            Singleton<FBGiftingModel>.Instance.changeEventFactory = new AppFBGiftingModelChangeEventFactory();
            BundlePacksManager.Instance.Initialize();
        }
    }
}
