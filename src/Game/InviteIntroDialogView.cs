/*
 * Button-handler side of the invite dialog: it keeps the controller passed to Configure and
 * forwards the invite tap to it, so Configure must run before the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class InviteIntroDialogView : MonoBehaviour, IConfigurable<InviteIntroDialogController>
    {
        private InviteIntroDialogController _controller;

        public InviteIntroDialogView()
        {
        }

        public void Configure(InviteIntroDialogController controller)
        {
            _controller = controller;
        }

        public void OnInviteButtonTapped()
        {
            _controller.InviteFriends();
        }
    }
}
