/*
 * Drives the connection error dialog of an asynchronous login: RetryLogin starts a login and
 * keeps the retry button disabled until the server has answered it.
 */
using Belsavel.Core;
using Belsavel.Core.API;

namespace Belsavel.Game
{
    public class AsyncLoginConnectionErrorController
    {
        readonly AsyncLoginConnectionErrorView _view;

        public AsyncLoginConnectionErrorController(AsyncLoginConnectionErrorView view)
        {
            _view = view;
            _view.Configure(this);
        }

        public void RetryLogin()
        {
            _view.SetRetryButtonInteractable(false);
            LoginController.OnLoginSuccess += HandleLoginAnswered;
            LoginController.OnLoginError += HandleLoginAnswered;
            LoginController.Instance.Login();
        }

        void HandleLoginAnswered(IAPIRequest request, ResponseMessage response)
        {
            LoginController.OnLoginSuccess -= HandleLoginAnswered;
            LoginController.OnLoginError -= HandleLoginAnswered;
            _view.SetRetryButtonInteractable(true);
        }
    }
}
