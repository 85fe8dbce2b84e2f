/*
 * Enforces the daily gift-redemption limit for the puzzle layer through a lazily created shared
 * instance. HandleGiftRedeemed checks the threshold held by ThirdPartyFacebookManager. At the
 * limit it shows a failure message and returns false without recording anything; otherwise it
 * records the redemption with the given time and returns true.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Puzzle;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class SocialGiftManager : IPuzzleSocialGiftManager
    {
        private static SocialGiftManager _instance;

        public SocialGiftManager()
        {
        }

        public static SocialGiftManager Instance
        {
            get {
                if(_instance == null) {
                  _instance = new SocialGiftManager();
                }

                return _instance;
            }
        }

        public bool HandleGiftRedeemed(int time)
        {
          if(RedeemedMaxGiftsToday()) {
            MessageViewController.Present(new MessageViewController(AppStrings.Instance.StringForKey("DIALOG:HEADER_FAILURE"), AppStrings.Instance.StringForKey("INBOX:REACHED_GIFT_REDEMPTION_LIMIT")), ViewPresentation.Immediate);
            return false;
          }

          ThirdPartyFacebookManager.Instance.RedeemedGift(time);
          return true;
        }

        public bool RedeemedMaxGiftsToday()
        {
          return ThirdPartyFacebookManager.Instance.ReachedMaxGiftRedeemedThreshold();
        }
    }
}
