/*
 * Serves every non-Android platform from Unity's SystemInfo and Application values, without
 * caching anything. Each of the five identifier properties returns the app config's custom device
 * identifier when one is set, and otherwise Unity's device unique identifier, so all five read the
 * same value. Features with no implementation here report false or null, or do nothing.
 */
using UnityEngine;
using Belsavel.Core.Initialization;

namespace Belsavel.Core
{
    public class DeviceUtilsDefault : DeviceUtils
    {
        public override string Idfv
        {
            get
            {
                // An empty custom identifier counts as unset, the same as null.
                if (string.IsNullOrEmpty(AppConfig.Instance.CustomDeviceIdentifier)) {
                    return SystemInfo.deviceUniqueIdentifier;
                }
                return AppConfig.Instance.CustomDeviceIdentifier;
            }
        }

        public override string Idfa
        {
            get
            {
                if (string.IsNullOrEmpty(AppConfig.Instance.CustomDeviceIdentifier)) {
                    return SystemInfo.deviceUniqueIdentifier;
                }
                return AppConfig.Instance.CustomDeviceIdentifier;
            }
        }

        public override string Adid
        {
            get
            {
                if (string.IsNullOrEmpty(AppConfig.Instance.CustomDeviceIdentifier)) {
                    return SystemInfo.deviceUniqueIdentifier;
                }
                return AppConfig.Instance.CustomDeviceIdentifier;
            }
        }

        public override string Asid
        {
            get
            {
                if (string.IsNullOrEmpty(AppConfig.Instance.CustomDeviceIdentifier)) {
                    return SystemInfo.deviceUniqueIdentifier;
                }
                return AppConfig.Instance.CustomDeviceIdentifier;
            }
        }

        public override string MacAddress
        {
            get
            {
                if (string.IsNullOrEmpty(AppConfig.Instance.CustomDeviceIdentifier)) {
                    return SystemInfo.deviceUniqueIdentifier;
                }
                return AppConfig.Instance.CustomDeviceIdentifier;
            }
        }

        public override string OSName
        {
            get
            {
                return "Android";
            }
        }

        public override bool IsLowEndDevice
        {
            get
            {
                return false;
            }
        }

        public override void CrashGame() {
        }

        public override string OSVersion {
            get {
                // Takes the last space-separated word of the OS description as the version. For
                // "Name 1.2.3" it returns "1.2.3", and a description ending in a space gives an
                // empty string.
                var tokens = SystemInfo.operatingSystem.Split(' ');
                if (tokens.Length > 0) {
                    return tokens[tokens.Length - 1];
                }
                return null;
            }
        }

        public override bool IsAmazonDevice {
            get {
                return false;
            }
        }

        public override string LocaleCode
        {
            get {
                // Both LocaleCode and LanguageCode give the SystemLanguage enum name, such as
                // English or ChineseSimplified, not a short code like the zh-Hans the Android
                // version can produce.
                return Application.systemLanguage.ToString();
            }
        }

        public override string LanguageCode {
            get {
                var languageCode = Application.systemLanguage.ToString();
                // The same debug override as on Android, but it is read again on every access
                // because nothing is cached.
                if(Debug.isDebugBuild && PlayerPrefs.HasKey("DebugLanguage")) {
                    languageCode = PlayerPrefs.GetString("DebugLanguage");
                }
                return languageCode;
            }
        }

        public override string AdvertisingId {
            get{
                return null;
            }
        }

        public override bool SupportOpenDeviceSettings{
            get{
                return false;
            }
        }

        public override void OpenDeviceSettings()
        {
        }
    }
}
