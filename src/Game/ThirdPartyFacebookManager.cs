/*
 * The player's Facebook gift redemptions, kept in the user info's third-party data. The limit comes
 * from the app constants: at most thirdPartyMessageCenterDailyGiftRedeemLimit redemptions within
 * the last thirdPartyMessageCenterGiftRedeemHistoryLookback seconds.
 */
using System.Linq;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class ThirdPartyFacebookManager : GameContextModel<AppUserInfoMessage, ThirdPartyFacebookManager>
    {
        public void RedeemedGift(int time)
        {
            Data.thirdPartyUserData.giftRedeemTimes.Add(time);
        }

        public bool ReachedMaxGiftRedeemedThreshold()
        {
            ThirdPartyConstantsMessage constants = GameContext.constants.ThirdPartyConstants;
            long since = TimeUtils.Now - constants.thirdPartyMessageCenterGiftRedeemHistoryLookback;
            return Data.thirdPartyUserData.giftRedeemTimes.Count(time => time > since) >= constants.thirdPartyMessageCenterDailyGiftRedeemLimit;
        }
    }
}
