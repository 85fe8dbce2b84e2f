/*
 * Gives callers one lazily created notifications object chosen by platform. Android gets the
 * Java-backed implementation, and every other platform gets the do-nothing default. Callers go
 * through Instance and the abstract members. The three-argument ScheduleNotification forwards with
 * category -1 and a null summary text.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public abstract class DeviceNotifications
    {
        private static DeviceNotifications _instance;
        
        public static DeviceNotifications Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Built on the first read of Instance and reused afterwards, so the platform
                    // check runs only once.
                    _instance = Application.platform == RuntimePlatform.Android ? (DeviceNotifications)new DeviceNotificationsAndroid() : new DeviceNotificationsDefault();
                }
                return _instance;
            }
        }

        public abstract string NotificationToken { get; }

        public abstract void GetNotificationTokenAsync(string returnGameObject, string functionName);

        public abstract void RegisterForRemoteNotification();
        
        public abstract void UnregisterForRemoteNotification();
        
        public abstract void ScheduleNotification(int seconds, string message, string header, int category, string summaryText);

        public void ScheduleNotification(int seconds, string message, string header)
        {
            ScheduleNotification(seconds, message, header, -1, null);
        }

        public abstract void CancelAllLocalNotifications();

        public abstract void ClearAllLocalNotifications();

        public abstract void ClearAllRemoteNotifications();
        
        public abstract string RegistrationError { get; }
    }
}
