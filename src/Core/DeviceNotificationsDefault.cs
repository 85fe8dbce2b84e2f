/*
 * Serves platforms other than Android with members that do nothing. The token and registration
 * error both read as empty strings, so callers can use DeviceNotifications.Instance without
 * checking the platform.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public class DeviceNotificationsDefault : DeviceNotifications
    {
        /// <summary>
        /// Empty here, whereas the Android version returns null, so callers must treat both null
        /// and empty as having no token.
        /// </summary>
        public override string NotificationToken
        {
            get
            {
                return string.Empty;
            }
        }

        public override void GetNotificationTokenAsync(string returnGameObject, string functionName)
        {
        }

        public override void RegisterForRemoteNotification()
        {
        }
        
        public override void UnregisterForRemoteNotification()
        {
        }

        public override void ScheduleNotification(int seconds, string message, string header, int category, string summaryText)
        {
        }

        public override void CancelAllLocalNotifications()
        {
        }

        public override void ClearAllLocalNotifications()
        {
        }

        public override void ClearAllRemoteNotifications()
        {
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
