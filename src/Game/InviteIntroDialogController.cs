/*
 * Shows the friend-invite intro dialog through the ViewPresentationManager queue, so ShowView runs
 * when the manager reaches it according to the presentation type. The view's button calls
 * InviteFriends, which starts the invite and hides the dialog. On dismiss, the queued entry is
 * removed and the event subscription is dropped.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class InviteIntroDialogController : IViewEventSubscriber, IViewDismissSubscriber
    {
        private Dialog _dialog;

        public InviteIntroDialogController()
        {
        }

        public static void Present(InviteIntroDialogController controller, ViewPresentation presentationType)
        {
          ViewPresentationManager.Instance.Push(controller.ShowView, presentationType);
        }

        private void ShowView()
        {
          ViewManagerRegistry.MainViewManager.Create<Dialog>("InviteIntroDialog", delegate(Dialog dialog) {
            dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();

            var view = dialog.gameObject.GetComponent<InviteIntroDialogView>();
            view.Configure(this);
            dialog.SubscribeToViewEvents(this);
            dialog.Show();

            // Kept for InviteFriends and OnViewDismiss, which rely on this callback having run.
            _dialog = dialog;
          });
        }

        public void OnViewDismiss(GameObject view)
        {
          if(ViewPresentationManager.Instance != null) {
            ViewPresentationManager.Instance.Remove(ShowView);
          }

          _dialog.UnsubscribeToViewEvents(this);
        }

        public void InviteFriends()
        {
          AppFacebookHelper.Instance.Invite();
          _dialog.Hide();
        }
    }
}
