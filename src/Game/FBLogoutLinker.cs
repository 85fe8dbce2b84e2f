/*
 * Passes a finished Soomla Profile logout on to the game server by sending a Facebook logout
 * message, whatever provider the event names. The server's reply goes out through static success
 * and failure events that start with empty handlers. The subscription lasts from Awake to
 * OnDestroy, so a logout while this object is absent reaches no server.
 */
using UnityEngine;
using Belsavel.Core.API;


namespace Belsavel.Game
{
    public class FBLogoutLinker : MonoBehaviour , IAPIRequestObserver 
    {
		public delegate void FBLogoutEventCallback();
		public delegate void FBLogoutFailedCallback(ErrorMessage message);
		
        public static event FBLogoutEventCallback OnServerFBLogoutSuccess = () => { };
        public static event FBLogoutFailedCallback OnServerFBLogoutFailed = (message) => { };

        private void Awake()
        {
            Soomla.Profile.ProfileEvents.OnLogoutFinished += HandleOnFBLogoutFinished;
        }
        
        private void OnDestroy()
        {
            Soomla.Profile.ProfileEvents.OnLogoutFinished -= HandleOnFBLogoutFinished;
        }

        public void HandleOnFBLogoutFinished(Soomla.Profile.Provider provider)
        {
			PerformLogoutRequest();
        }

        protected void PerformLogoutRequest()
        {
			FacebookLogoutMessage message = new FacebookLogoutMessage();
            StormAPI.Instance.PerformRequest<FacebookLogoutMessage>(message, this);          
        }
        
        public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            OnServerFBLogoutSuccess();
        }

        public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            OnServerFBLogoutFailed(response.ErrorMessage);
        }
    }
}
