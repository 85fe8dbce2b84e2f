/*
 * A dialog view. Show activates it; Hide deactivates it, tells each subscribed
 * IViewDismissSubscriber that it was dismissed and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
    public interface IViewDismissSubscriber
    {
        void OnViewDismiss(GameObject view);
    }

    public class Dialog : MonoBehaviour
    {
        /// <summary>
        /// Keeps subscribers in subscription order; subscribing one twice keeps both entries, and
        /// Remove drops only the first.
        /// </summary>
        readonly List<IViewEventSubscriber> _subscribers = new List<IViewEventSubscriber>();

        public void SubscribeToViewEvents(IViewEventSubscriber subscriber)
        {
            _subscribers.Add(subscriber);
        }

        public void UnsubscribeToViewEvents(IViewEventSubscriber subscriber)
        {
            _subscribers.Remove(subscriber);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            // Iterates a copy, so a subscriber may unsubscribe inside OnViewDismiss without
            // breaking the loop; subscribers that are not IViewDismissSubscriber are skipped.
            foreach (IViewEventSubscriber subscriber in _subscribers.ToArray())
            {
                IViewDismissSubscriber dismissSubscriber = subscriber as IViewDismissSubscriber;
                if (dismissSubscriber != null)
                {
                    dismissSubscriber.OnViewDismiss(gameObject);
                }
            }
            // Destroy completes at the end of the frame, so the deactivated object still exists
            // while subscribers run.
            Destroy(gameObject);
        }
    }
}
