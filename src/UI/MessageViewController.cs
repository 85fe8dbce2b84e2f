/*
 * Shows a message dialog ("MessageDialog") with a header and a body through the
 * ViewPresentationManager; dismissing it lets the next queued view show.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;

namespace Belsavel.UI
{
    public class MessageViewController : IViewEventSubscriber, IViewDismissSubscriber
    {
        public string Header { get; private set; }
        public string Body { get; private set; }

        public MessageViewController(string header, string body)
        {
            Header = header;
            Body = body;
        }

        public static void Present(MessageViewController controller, ViewPresentation presentationType)
        {
            // Pushes the bound ShowView method; OnViewDismiss later removes this entry by delegate
            // equality, which matches delegates of the same method on the same instance.
            ViewPresentationManager.Instance.Push(controller.ShowView, presentationType);
        }

        void ShowView()
        {
            // The callback configures the texts and subscribes this controller before showing the
            // dialog, so its dismissal is reported back here.
            ViewManagerRegistry.MainViewManager.Create<Dialog>("MessageDialog", delegate(Dialog dialog) {
                dialog.GetOrAddComponent<MessageView>().Configure(this);
                dialog.SubscribeToViewEvents(this);
                dialog.Show();
            });
        }

        public void OnViewDismiss(GameObject view)
        {
            // Removing ShowView clears its queue entry and, if it was the showing view, lets the
            // presentation manager show the next one.
            ViewPresentationManager.Instance.Remove(ShowView);
        }
    }

    /// <summary>The message dialog's header and body texts.</summary>
    public class MessageView : MonoBehaviour, IConfigurable<MessageViewController>
    {
        public Text headerText;
        public Text bodyText;

        public void Configure(MessageViewController controller)
        {
            // A missing Text reference is made as a new Header or Body child; one already set is
            // reused.
            headerText = headerText ?? transform.AddChild("Header").AddComponent<Text>();
            bodyText = bodyText ?? transform.AddChild("Body").AddComponent<Text>();
            headerText.text = controller.Header;
            bodyText.text = controller.Body;
        }
    }
}
