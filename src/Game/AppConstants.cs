/*
 * Exposes a server-sent constants message to the rest of the game through read-only properties and
 * getter methods on a game-context model. AppConstants reads everything from the inherited Data,
 * an AppConstantsMessage, and forwards each value unchanged, except that dictionary messages are
 * unwrapped to their inner maps. When Unity starts the component, it registers itself as the
 * EnergyManager model's data source, so energy recovery time and increment come from this message.
 * The static IsAvailable reports whether the model instance exists and already holds data.
 */
using UnityEngine;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.Core.Protobuf;
using Belsavel.Core.AppConstants;
using Belsavel.Energy;
using Belsavel.Levels;
using Belsavel.Rewards;
using Belsavel.Social;

namespace Belsavel.Game
{
    /// <summary>
    /// Serves as IEnergyDataSource through EnergyRecoveryTime and EnergyIncrement; the remaining
    /// getter methods and properties only forward Data fields.
    /// </summary>
    public class AppConstants : GameContextModel<AppConstantsMessage, AppConstants>, IEnergyDataSource
    {
        public TileToPrefabMapMessage TilePrefabs
        {
            get { return Data.tilePrefabs; }
        }

        /// <summary>
        /// Unwraps the scores dictionary message, keyed by ScoreCalculator.ScoreType values cast to
        /// int, the same map ScoreForScoreType reads; reading it throws if the scores message was
        /// not sent, because .data is read on a null reference.
        /// </summary>
        public Dictionary<int, int> Scores
        {
            get { return Data.scores.data; }
        }

        /// <summary>
        /// Item IDs for refill, infinite energy, extra moves and gifts are raw integers from the
        /// payload, so an absent field reads as 0.
        /// </summary>
        public int EnergyRefillItemId
        {
            get { return Data.energyRefillItemId; }
        }

        public int InfiniteEnergyItemId
        {
            get { return Data.infiniteEnergyItemId; }
        }
        
        public int ExtraMovesItemId
        {
            get { return Data.extraMovesItemId; }
        }

        public int BoostSlotsMaxCount
        {
            get { return Data.boostSlotsMaxCount; }
        }

        public Dictionary<string, string> QualityTieredAssets
        {
            get { return Data.qualityTieredAssets.data; }
        }

        public AssetQuality DeviceTier
        {
            get { return Data.deviceTier; }
        }

        /// <summary>
        /// Nested message from field 11 holding the start and end of the notification sending
        /// window.
        /// </summary>
        public LocalNotificationConstantsMessage LocalNotificationConstants
        {
            get { return Data.localNotificationConstants; }
        }

        public List<LocalNotificationMessage> LocalNotifications
        {
            get { return Data.localNotifications; }
        }

        public FacebookDialogConstantsMessage FacebookDialogConstants
        {
            get { return Data.facebookDialogConstants; }
        }

        public int MaxGiftsAcceptedPerDay
        {
            get { return Data.maxGiftsAcceptedPerDay; }
        }

        /// <summary>
        /// The news and group-data refresh intervals from fields 19 and 20 are passed through with
        /// no unit conversion.
        /// </summary>
        public int NewsRefreshInterval
        {
            get { return Data.newsRefreshInterval; }
        }

        public int GroupDataRefreshInterval
        {
            get { return Data.groupDataRefreshInterval; }
        }

        /// <summary>
        /// Unwraps the int-to-string map from field 21; like the other unwrapped dictionaries, it
        /// needs the wrapper message to be present.
        /// </summary>
        public Dictionary<int, string> BigText
        {
            get { return Data.bigText.data; }
        }

        public bool DisableFBInvites
        {
            get { return Data.disableFBInvites; }
        }

        public string SaleProductId
        {
            get { return Data.saleProductId; }
        }

        public int SaleDialogCooldown
        {
            get { return Data.saleDialogCooldown; }
        }
        
        public int MinPackageDownloadLevel
        {
            get { return Data.minPackageDownloadLevel; }
        }
        
        public List<string> LoadingScreenImages
        {
           get { return Data.loadingScreenImages; }
        }

        public bool DisableUpsellFBIncentivization
        {
            get { return Data.disableUpsellFBIncentivization; }
        }
        
        public int MinLevelForQuests
        {
            get { return Data.minLevelForQuests; }
        }

        public int MinLevelForReplayKit
        {
            get { return Data.minLevelForReplayKit; }
        }

        /// <summary>
        /// Returns the nested message whose four maps are declared in AnimationsMessage; it is null
        /// when field 30 is absent.
        /// </summary>
        public AnimationsMessage Animations
        {
            get { return Data.animations; }
        }

        public int MiningMinScrollPreventingRowsAtBottom
        {
            get { return Data.miningMinScrollPreventingRowsAtBottom; }
        }

        public int MiningMinScrollRows
        {
            get { return Data.miningMinScrollRows; }
        }

        public int DefaultVortexCount
        {
            get { return Data.defaultVortexCount; }
        }
        /// <summary>
        /// The deform radii and magnitudes are raw floats from fields 33 to 41; line blasts have a
        /// radius here but no magnitude of their own.
        /// </summary>
        public float DefaultDeformRadius {
          get {return Data.defaultDeformRadius;}
        } 

        public float MatchDeformRadius {
          get {return Data.matchDeformRadius;}
        }

        public float BombDeformRadius {
          get {return Data.bombDeformRadius;}
        }

        public float LineBlastDeformRadius {
          get {return Data.lineBlastDeformRadius;}
        }

        public float SwapDeformRadius {
          get {return Data.swapDeformRadius;}
        }

        public float DefaultDeformMagnitude {
          get {return Data.defaultDeformMagnitude;}
        }

        public float MatchDeformMagnitude {
          get {return Data.matchDeformMagnitude;}
        }

        public float BombDeformMagnitude {
          get {return Data.bombDeformMagnitude;}
        }

        public float SwapDeformMagnitude {
          get {return Data.swapDeformMagnitude;}
        }

        public List<string> FakeLeaderboardNames
        {
            get { return Data.fakeLeaderboardNames; }
        }

        public List<float> FakeLeaderboardMultipliers
        {
            get { return Data.fakeLeaderboardMultipliers; }
        }

        /// <summary>
        /// Returns the cooldown and redemption settings declared in ThirdPartyConstantsMessage;
        /// they are null when field 46 is absent.
        /// </summary>
        public ThirdPartyConstantsMessage ThirdPartyConstants
        {
            get { return Data.thirdPartyConstants; }
        }

		public Dictionary<string, int> IdleAnimationProbabilities {
			get {return Data.idleAnimationProbabilities.data; }
		}
		
        /// <summary>
        /// Unity calls Start once, before the component's first Update. The assignment replaces any
        /// data source the EnergyManager model held, so from then on its energy values come from
        /// this object.
        /// </summary>
        void Start() {
            GameContextModel<IUserInfoMessage, EnergyManager>.Instance.dataSource = this;
        }

        /// <summary>
        /// Passes the server value through with no unit conversion.
        /// </summary>
        public int EnergyRecoveryTime() {
            return Data.energyRecoveryTime;
        }

        public int EnergyIncrement() {
            return Data.energyIncrement;
        }

        /// <summary>
        /// Casts the enum to its int key and uses GetValueOrDefault, so a score type with no entry
        /// in the map yields 0 instead of throwing.
        /// </summary>
        public int ScoreForScoreType(ScoreCalculator.ScoreType scoreType) {
            return Data.scores.data.GetValueOrDefault((int)scoreType);
        }

        public bool AutoLoginSocialPlatform() {
            return Data.autoLoginSocialPlatform;
        }

        public int FacebookInitialLoginBonusFavor() {
            return Data.facebookInitialLoginBonusFavor;
        }

        public int GiftItemId() {
            return Data.giftItemId;
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so Instance is read only once IsInstantiated is true, and
        /// HasData is then checked on that instance.
        /// </summary>
        public static bool IsAvailable() {
            return GameContextModel<AppConstantsMessage, AppConstants>.IsInstantiated() && GameContextModel<AppConstantsMessage, AppConstants>.Instance.HasData();
        }
    }

    /// <summary>
    /// Wire contract for the constants payload. Each ProtoMember number identifies its field on the
    /// wire, so the existing numbers, 1 to 47 here, must stay unique and unchanged, and new fields
    /// need fresh numbers. Fields absent from the payload keep their C# defaults of 0, false or
    /// null. It also satisfies ISharedConstants through SharedConstants.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class AppConstantsMessage : ProtobufMessage, ISharedConstants
    {
        [ProtoBuf.ProtoMember(1)]
        public SharedConstantsMessage sharedConstants;

        /// <summary>
        /// Has no accessor on AppConstants; code here reaches it only through Data.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public int leaderboardCacheTime;

        [ProtoBuf.ProtoMember(3)]
        public TileToPrefabMapMessage tilePrefabs;

        [ProtoBuf.ProtoMember(4)]
        public int energyRefillItemId;

        [ProtoBuf.ProtoMember(5)]
        public int energyRecoveryTime;

        [ProtoBuf.ProtoMember(6)]
        public int energyIncrement;

        [ProtoBuf.ProtoMember(7)]
        public IntToIntDictionaryMessage scores;

        [ProtoBuf.ProtoMember(8)]
        public bool autoLoginSocialPlatform;

        [ProtoBuf.ProtoMember(9)]
        public StringToStringDictionaryMessage qualityTieredAssets;

        /// <summary>
        /// The enum field is serialized as its underlying integer value.
        /// </summary>
        [ProtoBuf.ProtoMember(10)]
        public AssetQuality deviceTier;

        [ProtoBuf.ProtoMember(11)]
        public LocalNotificationConstantsMessage localNotificationConstants;

        /// <summary>
        /// Repeated field whose entries are deserialized in wire order.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        public List<LocalNotificationMessage> localNotifications;

        [ProtoBuf.ProtoMember(13)]
        public int facebookInitialLoginBonusFavor;

        [ProtoBuf.ProtoMember(14)]
        public int giftItemId;

        [ProtoBuf.ProtoMember(15)]
        public FacebookDialogConstantsMessage facebookDialogConstants;

        [ProtoBuf.ProtoMember(16)]
        public int extraMovesItemId;

        [ProtoBuf.ProtoMember(17)]
        public int boostSlotsMaxCount;

        [ProtoBuf.ProtoMember(18)]
        public int maxGiftsAcceptedPerDay;
        
        [ProtoBuf.ProtoMember(19)]
        public int newsRefreshInterval;
        
        [ProtoBuf.ProtoMember(20)]
        public int groupDataRefreshInterval;

        [ProtoBuf.ProtoMember(21)]
        public IntToStringDictionaryMessage bigText;

        [ProtoBuf.ProtoMember(22)]
        public bool disableFBInvites;

        [ProtoBuf.ProtoMember(23)]
        public string saleProductId;

        [ProtoBuf.ProtoMember(24)]
        public int saleDialogCooldown;
        
        [ProtoBuf.ProtoMember(25)]
        public int minPackageDownloadLevel;
        
        [ProtoBuf.ProtoMember(26)]
        public List<string> loadingScreenImages;

        [ProtoBuf.ProtoMember(27)]
        public bool disableUpsellFBIncentivization;
        
		[ProtoBuf.ProtoMember(28)]
		public int minLevelForQuests;

		[ProtoBuf.ProtoMember(29)]
	    public int minLevelForReplayKit;
        
		[ProtoBuf.ProtoMember(30)]
		public AnimationsMessage animations;

	    [ProtoBuf.ProtoMember(31)]
	    public int miningMinScrollPreventingRowsAtBottom;
	    
	    [ProtoBuf.ProtoMember(32)]
	    public int miningMinScrollRows;
	    
	    [ProtoBuf.ProtoMember(33)]
	    public float defaultDeformRadius;
	    
	    [ProtoBuf.ProtoMember(34)]
	    public float matchDeformRadius;
	    
	    [ProtoBuf.ProtoMember(35)]
	    public float bombDeformRadius;
	    
	    [ProtoBuf.ProtoMember(36)]
	    public float lineBlastDeformRadius;
	    
	    [ProtoBuf.ProtoMember(37)]
	    public float swapDeformRadius;
	    
	    [ProtoBuf.ProtoMember(38)]
	    public float defaultDeformMagnitude;
	    
	    [ProtoBuf.ProtoMember(39)]
	    public float matchDeformMagnitude;
	    
	    [ProtoBuf.ProtoMember(40)]
	    public float bombDeformMagnitude;
	    
	    [ProtoBuf.ProtoMember(41)]
	    public float swapDeformMagnitude;
	    
	    [ProtoBuf.ProtoMember(42)]
        public List<string> fakeLeaderboardNames;
        
        [ProtoBuf.ProtoMember(43)]
        public List<float> fakeLeaderboardMultipliers;
        
        [ProtoBuf.ProtoMember(44)]
        public int infiniteEnergyItemId;

        [ProtoBuf.ProtoMember(45)]
        public int defaultVortexCount;

        [ProtoBuf.ProtoMember(46)]
        public ThirdPartyConstantsMessage thirdPartyConstants;

		[ProtoBuf.ProtoMember(47)]
		public StringToIntDictionaryMessage idleAnimationProbabilities;
		
        /// <summary>
        /// Implements ISharedConstants; it returns null when field 1 was not sent.
        /// </summary>
        public SharedConstantsMessage SharedConstants {
            get { return sharedConstants; }
        }
    }

    /// <summary>
    /// Nested as field 15 of AppConstantsMessage and exposed as FacebookDialogConstants; its seven
    /// fields are plain integers with no unit conversion here.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class FacebookDialogConstantsMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public int incentivizationThreshold;

        [ProtoBuf.ProtoMember(2)]
        public int connectDialogInterval;

        [ProtoBuf.ProtoMember(3)]
        public int appStartPopupInterval;

        [ProtoBuf.ProtoMember(4)]
        public int appStartPopupTime;

        [ProtoBuf.ProtoMember(5)]
        public int appStartInboxInterval;

        [ProtoBuf.ProtoMember(6)]
        public int appStartInboxMinMessages;

        [ProtoBuf.ProtoMember(7)]
        public int maxInboxMessages;
    }
}
