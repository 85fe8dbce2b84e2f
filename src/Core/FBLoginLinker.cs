/*
 * Logs the player into the game server with Facebook after Soomla Profile reports a finished
 * Facebook login. It wraps the profile, then fetches the player's pending app requests and
 * condenses them into one URL-escaped JSON object plus an array of their ids. It then sends the
 * Facebook login message with the profile, those requests and the access token. A failed fetch
 * does not stop the login; only the success path refreshes the request data. Server success raises
 * OnServerFBLoginSuccess with the collected ids, which FBFriendUpdater uses to start its friend
 * upload.
 */
using UnityEngine;
using System.Collections.Generic;
using Belsavel.Core.API;
using Belsavel.Social;

namespace Belsavel.Core
{
    public class FBLoginLinker : MonoBehaviour , IAPIRequestObserver 
    {
        public delegate void FBLoginEventCallback(string[] appRequestIds);
        public delegate void FBLoginFailedCallback(ErrorMessage message);

        public static event FBLoginEventCallback OnServerFBLoginSuccess = (appRequestIds) => { };
        public static event FBLoginFailedCallback OnServerFBLoginFailed = (message) => { };

        protected FBUserProfile _fbProfile;

        /// <summary>
        /// Only the fetch-success path assigns _appRequests, so after a failed fetch it keeps its
        /// earlier value.
        /// </summary>
        protected string _appRequests;
        protected string[] _appRequestIds;
        protected bool _alreadyReceivedLoginBonus;
        
        private void Awake()
        {           
            Soomla.Profile.ProfileEvents.OnLoginFinished += HandleOnFBLoginFinished;
        }
        
        private void OnDestroy()
        {
            Soomla.Profile.ProfileEvents.OnLoginFinished -= HandleOnFBLoginFinished;	
        }
        
        public void HandleOnFBLoginFinished(Soomla.Profile.UserProfile profile, string message)
		{
            _fbProfile = new FBUserProfile(profile);
            FacebookHelper.Instance.GetAllAppRequests(GetAllAppRequestSuccess, GetAllAppRequestFailure);
		}

        public void GetAllAppRequestSuccess(List<JSONObject> appRequests)
        {
            _appRequestIds = new string[appRequests.Count];

            string allAppRequestsJson = "{";
            int i = 0;
            foreach (JSONObject appRequest in appRequests)
            {
                // Requests without both a sender and an id are left out of both the JSON and the
                // id array.
                if (!appRequest.HasField("from") || !appRequest.HasField("id"))
                {
                    continue;
                }

                //simplify the JSON for the 'from' field
                if (appRequest["from"].type != JSONObject.Type.STRING)
                {
                    // A "from" object without its own id cannot be reduced to a single value, so
                    // that request is dropped.
                    if (!appRequest["from"].HasField("id"))
                    {
                        continue;
                    }

                    //simplify
                    appRequest["from"] = appRequest["from"]["id"];            
                }            
            
                // Each entry is keyed by the request's id as JSONObject renders it, followed by
                // the whole request with its "from" field possibly reduced to an id.
                allAppRequestsJson += (appRequest["id"] + ":" + appRequest.ToString());
                _appRequestIds[i] = appRequest["id"].ToString();

                i++;
                if (i < appRequests.Count)
                {
                    allAppRequestsJson += ",";
                }
            }

            // A left-out request leaves a trailing comma and an unused id slot; both are dropped.
            allAppRequestsJson = allAppRequestsJson.TrimEnd(',') + "}";
            System.Array.Resize(ref _appRequestIds, i);

            _appRequests = WWW.EscapeURL(allAppRequestsJson);

            PerformLoginRequest();
        }

        public void GetAllAppRequestFailure(string errorMessage)
        {
            PerformLoginRequest();           
        }

        protected void PerformLoginRequest()
        {
            // Records whether the initial Facebook login bonus was already received, read just
            // before the request is sent.
            _alreadyReceivedLoginBonus = UserInfo.Instance.ReceivedFbInitialLoginBonus;
            string profileJson = WWW.EscapeURL(_fbProfile.ToJson);
            FacebookLoginMessage message = new FacebookLoginMessage();
            message.Setup(_fbProfile.Fbuid, profileJson, _appRequests, FacebookHelper.Instance.MyAccessToken);
            StormAPI.Instance.PerformRequest<FacebookLoginMessage>(message, this);          
        }
        
        public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            if (OnServerFBLoginSuccess != null) OnServerFBLoginSuccess(_appRequestIds);
        }

        public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            if (OnServerFBLoginFailed != null) OnServerFBLoginFailed(response.ErrorMessage);
        }
    }
}
