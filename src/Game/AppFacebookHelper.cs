/*
 * The player's Facebook actions through Soomla Profile: logging in and out, and inviting friends
 * to the game.
 */
using Soomla.Profile;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class AppFacebookHelper : Singleton<AppFacebookHelper>
    {
        public void Login()
        {
            SoomlaProfile.Login(Provider.FACEBOOK);
        }

        public void Logout()
        {
            SoomlaProfile.Logout(Provider.FACEBOOK);
        }

        public void Invite()
        {
            SoomlaProfile.Invite(Provider.FACEBOOK, AppStrings.Instance.StringForKey("INVITE:MESSAGE"), AppStrings.Instance.StringForKey("INVITE:TITLE"));
        }
    }
}
