/*
 * The app's own player settings kept on the device: whether hints are shown (on by default).
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class AppUserInfo : Singleton<AppUserInfo>
    {
        const string kHintsEnabledKey = "AppUserInfo.hintsEnabled";

        public bool HintsEnabled
        {
            get { return PlayerPrefs.GetInt(kHintsEnabledKey, 1) == 1; }
            set { PlayerPrefs.SetInt(kHintsEnabledKey, value ? 1 : 0); }
        }
    }
}
