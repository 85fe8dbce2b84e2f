/*
 * Forwards notification calls to a Java helper object created from the current Unity activity. A
 * counter in PlayerPrefs gives each scheduled local notification a new id, and
 * CancelAllLocalNotifications later walks those ids. The message and summary are sent as UTF-16
 * byte arrays.
 */
using UnityEngine;
using System.Text;

namespace Belsavel.Core
{
    public class DeviceNotificationsAndroid : DeviceNotifications
    {
        AndroidJavaObject _s8AndroidUtils;

        public DeviceNotificationsAndroid()
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            _s8AndroidUtils = new AndroidJavaObject("com.belsavel.S8DeviceNotifications", currentActivity);
        }

        public override string NotificationToken
        {
            get
            {
                return null;
            }
        }

        public override void GetNotificationTokenAsync(string returnGameObject, string functionName)
        {
            // Passes the callback object and method names to the Java side along with the project
            // id from shared constants. NotificationToken itself always reads null here.
            _s8AndroidUtils.Call("getNotificationTokenAsync", new object[] { AppConstants.SharedConstants.Instance.AndroidProjectId, returnGameObject, functionName});
        }

        public override void RegisterForRemoteNotification()
        {
        }
        
        public override void UnregisterForRemoteNotification()
        {
            _s8AndroidUtils.Call("removeNotificationToken");
        }

        const string AndroidNotificationCountKey = "androidNotificationCount";
        public override void ScheduleNotification(int seconds, string message, string header, int category, string summaryText)
        {
            // GetInt returns 0 when the key is absent, so ids start at 0 and rise by one per call.
            // After three calls the stored count is 3, and ids 0, 1 and 2 have been used.
            int notificationId = PlayerPrefs.GetInt(AndroidNotificationCountKey);
            header = header ?? Application.productName;
            var messageByte = Encoding.Unicode.GetBytes(message);
            // A null header becomes the product name and a null summary becomes an empty array.
            // The message must be non-null, because GetBytes throws on null.
            var summaryTextByte = Encoding.Unicode.GetBytes(summaryText ?? string.Empty);

            _s8AndroidUtils.Call("scheduleNotification", notificationId, seconds, header, messageByte, category, summaryTextByte);
            PlayerPrefs.SetInt(AndroidNotificationCountKey, notificationId + 1);
        }

        public override void CancelAllLocalNotifications()
        {
            string log = "CancelAllLocalNotifications:\n";

            int notificationId = PlayerPrefs.GetInt(AndroidNotificationCountKey);
            // Cancels each id from 0 below the stored count, then resets the count to 0, so the
            // next scheduled notification reuses id 0.
            for (int i = 0; i < notificationId; i++)
            {
                _s8AndroidUtils.Call("cancelNotification", i);

                log += string.Format("Cancel notification id:{0}\n", i);
            }
            PlayerPrefs.SetInt(AndroidNotificationCountKey, 0);

            Debug.Log(log);
        }

        public override void ClearAllLocalNotifications()
        {
            _s8AndroidUtils.Call("cancelAllRemoteNotification");
        }

        public override void ClearAllRemoteNotifications()
        {
            _s8AndroidUtils.Call("cancelAllRemoteNotification");
        }

        public override string RegistrationError
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
