/*
 * Exposes device facts through one lazily created object picked by platform: Android-backed, or
 * default everywhere else. Static helpers read Unity's Screen and SystemInfo directly. The
 * orientation helpers combine the enabled autorotate settings with the current pixel size. If only
 * one orientation family is enabled, that family wins outright; if both are enabled, the screen's
 * width and height decide.
 */
using UnityEngine;
using Belsavel.Core.AppConstants;

namespace Belsavel.Core
{
    public abstract class DeviceUtils
    {
        private static DeviceUtils _instance;

        public static DeviceUtils Instance
        {
            get
            {
                if(_instance == null)
                {
                    // Built on the first read of Instance and reused afterwards, so the platform
                    // check runs only once.
                    _instance = Application.platform == RuntimePlatform.Android ? (DeviceUtils)new DeviceUtilsAndroid() : new DeviceUtilsDefault();
                }
                return _instance;
            }
        }

        public string Model
        {
            get
            {
                return SystemInfo.deviceModel;
            }
        }

        public static string kAndroidOsName = "Android";
        public static string kiOSName = "iPhone OS";

        public abstract string Idfv { get; }

        public abstract string Idfa { get; }

        public abstract string Adid { get; }

        public abstract string Asid { get; }

        public abstract string MacAddress { get; }

        public abstract string OSName { get; }

        public static bool PortraitOrientationEnabled() {
            return Screen.autorotateToPortraitUpsideDown || Screen.autorotateToPortrait;
        }

        public static bool LandscapeOrientationEnabled() {
            return Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight;
        }

        public static bool IsDeviceRawDataPortraitOrientation() {
            // A square screen counts as portrait and not as landscape, because the two tests split
            // at width equal to height.
            return (Screen.width <= Screen.height);
        }

        public static bool IsDeviceRawDataLandscapeOrientation() {
            return (Screen.width > Screen.height);
        }

        public static bool IsGamePortraitOrientation() {
            if (!PortraitOrientationEnabled()) {
                return false;
            }
            if (!LandscapeOrientationEnabled()) {
                return true;
            }
            // Both families are enabled, so the raw size decides. For example, 1080x1920 gives
            // portrait.
            return IsDeviceRawDataPortraitOrientation();
        }

        public static bool IsDevice4x3AspectRatio() {
            // Dividing the smaller side by the larger makes the result independent of rotation.
            // For example, 1536x2048 gives exactly 0.75, which is compared with a tolerance of
            // 0.05.
            float ratioOfSmallestToLargestSide = (((float)Mathf.Min(Screen.width, Screen.height)) / ((float)Mathf.Max(Screen.width, Screen.height)));
            return MathUtils.NearlyEqual(ratioOfSmallestToLargestSide, .75f, .05f);
        }

        /// <summary>
        /// Get device size in inches. If the device has the same resolution, the smaller the
        /// size, the more pixels per inch.
        /// </summary>
        public static float DeviceSizeInInches() {
            // Takes the diagonal in pixels by Pythagoras and divides it by dots per inch. For
            // example, 1080x1920 gives about 2203 pixels, or about 5.0 inches at 440 dpi. If
            // Screen.dpi reports 0, the float division yields infinity.
            float deviceSizeInPixel = 
            Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
            deviceSizeInPixel /= Screen.dpi;
            return deviceSizeInPixel;
        }

        public static bool IsGameLandscapeOrientation() {
            if (!LandscapeOrientationEnabled()) {
                return false;
            }
            if (!PortraitOrientationEnabled()) {
                return true;
            }
            return IsDeviceRawDataLandscapeOrientation();
        }

        public abstract string LocaleCode { get; }
        
        public abstract string LanguageCode { get; }

        public abstract bool IsLowEndDevice { get; }

        public abstract void CrashGame();

        public abstract string OSVersion { get; }

        public abstract bool IsAmazonDevice { get; }

        public abstract string AdvertisingId { get; }

        public abstract bool SupportOpenDeviceSettings { get; }

        public abstract void OpenDeviceSettings();

        /// <summary>
        /// Cache fields for subclasses that fetch the codes once; the default subclass never uses
        /// them.
        /// </summary>
        protected string _localeCode;
        protected string _languageCode;
    }
}
