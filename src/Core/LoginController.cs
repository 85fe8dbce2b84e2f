/*
 * Logs the player into the game server, either on request or automatically from Update, and tracks
 * login state and a stored ban flag. Every login sends the latest system data version and patch id
 * taken from game context updates. Only one request runs at a time, guarded by
 * _isCurrentlyLoggingIn, which both server callbacks clear. Success resets the retry backoff,
 * lifts any ban and raises OnLoginSuccess; failure doubles the backoff, records a ban when the
 * server reports one and raises OnLoginError.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core.API;
using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
    public class LoginController : Singleton <LoginController>, IAPIRequestObserver
    {
        /// <summary>
        /// Minimum whole seconds after the last successful login before Login is allowed again.
        /// </summary>
        private const int kMinTimeBetweenLogins = 1;
        private const int kDefaultTimedOutLoginDelay = 14400; // 4 hours
        private const int kDefaultTimedOutLoginRetryDelay = 60; // 1 minute
        private const int kMaxTimedOutLoginRetryDelay = 3600; // 1 hour
        private const string kBannedStringFromServer = "banned";
        private const string kBannedPlayerPrefsKey = "BannedPlayerPrefsKey";

        public Text statusText;
        public bool isLoggedIn;
        public bool isUserBanned;

        [SerializeField] private bool _useAsyncLogin;
        
        /// <summary>
        /// Set from game context updates. A value that isn't a string becomes null, which Login
        /// sends as "0", or as an empty patch id.
        /// </summary>
        private string _systemDataVersion;
        private string _systemDataPatchId;
        /// <summary>
        /// _lastLoginTime marks only successful logins; all times here are whole seconds rounded
        /// from Time.realtimeSinceStartup.
        /// </summary>
        private int _lastLoginTime;
        private int _lastTimedOutLoginAttemptTime;
        private int _timedOutLoginRetryDelay;
        private bool _isCurrentlyLoggingIn;

        public static event StormAPI.APIRequestCallback OnLoginSuccess = (request,response) => { };
        public static event StormAPI.APIRequestCallback OnLoginError = (request,response) => { };

        public bool LoginRequired
        {
            get;
            set;
        }

        public bool UseAsyncLogin
        {
            get
            {
                // Async login turns off once ConnectionErrorHandler has recorded a connection or
                // maintenance error, because that static value persists across scenes.
                return _useAsyncLogin && ConnectionErrorHandler.lastErrorMessage == null;
            }
            set
            {
                _useAsyncLogin = value;
            }
        }

        public int TimedOutLoginDelay
        {
            get
            {
                // A positive server-supplied delay wins; a zero or negative value, or missing
                // SharedConstants, falls back to 14400 seconds.
                if (SharedConstants.IsAvailable() && SharedConstants.Instance.TimedOutLoginDelay > 0)
                {
                    return SharedConstants.Instance.TimedOutLoginDelay;
                }
                
                return kDefaultTimedOutLoginDelay;
            }
        }
        
        void Awake()
        {
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            _lastLoginTime = 0;
            _isCurrentlyLoggingIn = false;
            _lastTimedOutLoginAttemptTime = 0;
            _timedOutLoginRetryDelay = kDefaultTimedOutLoginRetryDelay;
            // A ban stored in PlayerPrefs survives restarts and is restored here.
            isUserBanned = PlayerPrefsX.GetBool(kBannedPlayerPrefsKey);
        }

        protected override void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            base.OnDestroy();
        }

        protected void Update()
        {
            if (ShouldPerformTimedOutLogin())
            {
                PerformTimedOutLogin();
            }
        }

        private void PerformTimedOutLogin()
        {
            _lastTimedOutLoginAttemptTime = Mathf.RoundToInt(Time.realtimeSinceStartup);
            Login();
        }
        
        private bool ShouldPerformTimedOutLogin()
        {
            if (_isCurrentlyLoggingIn)
            {
                return false;
            }
            
            int currentTime = Mathf.RoundToInt(Time.realtimeSinceStartup);
            
            // While logged out, the fixed 60-second interval applies, not the backoff. Because
            // _lastTimedOutLoginAttemptTime starts at 0, the first automatic attempt comes once
            // the rounded time reaches 61.
            if (isLoggedIn == false && currentTime - _lastTimedOutLoginAttemptTime > kDefaultTimedOutLoginRetryDelay)
            {
                // If the player isn't logged in, always retry after a minute
                return true;
            }
            
            // Once logged in, a relogin needs more than TimedOutLoginDelay since the last success,
            // and the backoff must have passed since the last automatic attempt. The error handler
            // doesn't clear isLoggedIn, so this branch still applies after a failed relogin.
            return ((currentTime - _lastLoginTime) > (TimedOutLoginDelay)) && currentTime > (_lastTimedOutLoginAttemptTime + _timedOutLoginRetryDelay);
        }
        
        private void HandleOnGameContextUpdated(Dictionary <string, object> updatedKeys)
        {
            if (updatedKeys.ContainsKey("SystemDataVersion"))
            {
                _systemDataVersion = updatedKeys["SystemDataVersion"] as string;
            }
            if (updatedKeys.ContainsKey("SystemDataPatchId"))
            {
                _systemDataPatchId = updatedKeys["SystemDataPatchId"] as string;
            }
        }

        public void Login()
        {
            if (CanLogin() == false)
                return;
            
            _isCurrentlyLoggingIn = true;
            LoginMessage message = new LoginMessage();
            // Initialize returns the message to send, so its result replaces the local variable.
            message = message.Initialize();
            message.systemDataVersion = string.IsNullOrEmpty(_systemDataVersion) ? "0" : _systemDataVersion;
            message.systemDataPatchId = string.IsNullOrEmpty(_systemDataPatchId) ? string.Empty : _systemDataPatchId;
            StormAPI.Instance.PerformRequest<LoginMessage>(message, this);  
            if (Debug.isDebugBuild && statusText != null)
            {
                statusText.text = "Loading...";
                statusText.color = Color.black;
            }
        }

        private bool CanLogin()
        {          
            int timeSinceLastLogin = Mathf.RoundToInt(Time.realtimeSinceStartup) - _lastLoginTime;
            // Right after startup _lastLoginTime is 0 and the rounded time may also be 0, so Login
            // is refused until the clock rounds to 1 second.
            return _isCurrentlyLoggingIn == false && timeSinceLastLogin >= kMinTimeBetweenLogins;
        }
        
        public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            if (Debug.isDebugBuild && statusText != null)
            {
                statusText.text = "Success!";
                statusText.color = Color.green;
            }
            UnbanUser();
            isLoggedIn = true;
            _lastLoginTime = Mathf.RoundToInt(Time.realtimeSinceStartup);
            _isCurrentlyLoggingIn = false;
            _timedOutLoginRetryDelay = kDefaultTimedOutLoginRetryDelay;
            OnLoginSuccess(request, response);
        }

        public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            if (Debug.isDebugBuild && statusText != null)
            {
                statusText.text = "Error: " + response.ErrorMessage.message;
                statusText.color = Color.red;
            }
                
            BanUserIfNeeded(response);
            _isCurrentlyLoggingIn = false;
            // Doubling from 60 gives 120, 240, 480, 960, 1920 and then 3840, which is above the
            // 3600 cap. Growth stops there until a success resets the delay to 60.
            if (_timedOutLoginRetryDelay < kMaxTimedOutLoginRetryDelay)
            {
                _timedOutLoginRetryDelay *= 2;
            }
            OnLoginError(request, response);
        }
        
        public void BanUserIfNeeded(ResponseMessage response)
        {
            if (isUserBanned)
            {
                return;
            }
            
            // Only an exact "banned" message sets the flag. Once set, this check is skipped until
            // a successful login clears it.
            if (response.ErrorMessage != null && response.ErrorMessage.message.Equals(kBannedStringFromServer))
            {
                PlayerPrefsX.SetBool(kBannedPlayerPrefsKey, true);
                isUserBanned = true;
            }
        }
        
        public void UnbanUser()
        {
            if (isUserBanned)
            {
                isUserBanned = false;
                PlayerPrefsX.SetBool(kBannedPlayerPrefsKey, false);
            }
        }
    }
}
