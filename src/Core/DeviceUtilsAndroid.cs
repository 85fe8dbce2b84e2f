/*
 * Answers device queries on Android by calling a Java helper object created from the current Unity
 * activity. Each string it fetches is cached per instance, so the Java call is normally made once.
 * Identifiers with no Android source return null or empty. A custom device identifier in the app
 * config takes precedence over the helper's own id. Language codes are normalised so that Chinese
 * splits into traditional and simplified forms.
 */
using UnityEngine;
using Belsavel.Core.Initialization;

namespace Belsavel.Core
{
    public class DeviceUtilsAndroid : DeviceUtils
    {
        AndroidJavaObject _s8AndroidUtils;

        public DeviceUtilsAndroid()
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Created eagerly in the constructor, so every member below can assume the helper
            // exists.
            _s8AndroidUtils = new AndroidJavaObject("com.belsavel.S8DeviceUtils", currentActivity);
        }

        public override string Idfv
        {
            get
            {
                return null;
            }
        }

        public override string Idfa
        {
            get
            {
                return null;
            }
        }

        public override string Adid
        {
            get
            {
                return string.Empty;
            }
        }

        string _asid;
        public override string Asid
        {
            get
            {
                // The cache test is on null, so a null reply from Java is fetched again on the
                // next read. Once a value is cached, later changes to CustomDeviceIdentifier are
                // not seen.
                if (_asid == null) {
                    if (string.IsNullOrEmpty(AppConfig.Instance.CustomDeviceIdentifier)) {
                        _asid = _s8AndroidUtils.Call<string>("getASID");
                    }
                    else {
                        _asid = AppConfig.Instance.CustomDeviceIdentifier;
                    }
                }
                return _asid;
            }
        }

        public override string MacAddress
        {
            get
            {
                return null;
            }
        }

        public override string OSName
        {
            get
            {
                return "Android";
            }
        }

        public override string LocaleCode {
            get {
                if (_localeCode == null) {
                    _localeCode = _s8AndroidUtils.Call<string>("getLocaleCode");
                }
                return _localeCode;
            }
        }

        public override string LanguageCode {
            get {
                if(_languageCode == null) {
                    var languageCode = _s8AndroidUtils.Call<string>("getLanguageCode");
                    // Only the bare code "zh" is remapped, ignoring case. The locale then picks
                    // the script: zh_TW or zh_HK become zh-Hant, and any other locale becomes
                    // zh-Hans.
                    if (string.Equals(languageCode, "zh", System.StringComparison.CurrentCultureIgnoreCase)) {
                        var localeCode = LocaleCode;
                        if (string.Equals(localeCode, "zh_TW", System.StringComparison.CurrentCultureIgnoreCase)
                            || string.Equals(localeCode, "zh_HK", System.StringComparison.CurrentCultureIgnoreCase)) {
                            languageCode = "zh-Hant";
                        }
                        else {
                            languageCode = "zh-Hans";
                        }
                    }
                    // In debug builds, a DebugLanguage entry in PlayerPrefs replaces the device
                    // language, applied after the Chinese mapping. Because the result is cached,
                    // the entry only takes effect if it is set before the first read on this
                    // instance.
                    if (Debug.isDebugBuild && PlayerPrefs.HasKey("DebugLanguage")) {
                        languageCode = PlayerPrefs.GetString("DebugLanguage");
                    }
                    _languageCode = languageCode;
                }
                return _languageCode;
            }
        }

        public override bool IsLowEndDevice {
            get {
                return false;
            }
        }

        public override bool SupportOpenDeviceSettings {
            get {
                return true;
            }
        }

        public override void OpenDeviceSettings()
        {
            _s8AndroidUtils.Call("OpenDeviceSettings");
        }

        public override void CrashGame() {
            _s8AndroidUtils.Call("crashGame");
        }

        string _osVersion;
        public override string OSVersion {
            get {
                if (_osVersion == null) {
                    _osVersion = _s8AndroidUtils.Call<string>("getOSVersion");
                }
                return _osVersion;
            }
        }

        public override bool IsAmazonDevice {
            get {
                return false;
            }
        }

        string _advertisingId;
        public override string AdvertisingId {
            get {
                if (_advertisingId == null) {
                    _advertisingId = _s8AndroidUtils.Call<string>("getAdvertisingId");
                }
                return _advertisingId;
            }
        }
    }
}
