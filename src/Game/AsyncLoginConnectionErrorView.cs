/*
 * A dialog view with a retry button and header and body text fields. Configure must hand it its
 * controller before the retry button is pressed, because a press goes straight to that
 * controller's RetryLogin.
 */
using UnityEngine.UI;
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class AsyncLoginConnectionErrorView : MonoBehaviour, IConfigurable<AsyncLoginConnectionErrorController>
    {
        public Button retryButton;
        public FontController headerText;
        public FontController bodyText;
        
        private AsyncLoginConnectionErrorController _controller;

        public void Configure(AsyncLoginConnectionErrorController controller)
        {
            _controller = controller;
        }
        public void OnRetryPressed()
        {
            _controller.RetryLogin();
        }

        public void SetRetryButtonInteractable(bool interactable)
        {
            retryButton.interactable = interactable;
        }
    }
}
