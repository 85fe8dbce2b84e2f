/*
 * Sends the player's Facebook friends who also play the game to the game server. Friends are
 * fetched when Soomla Profile finishes initializing while Facebook is already connected, and again
 * after each successful server Facebook login from FBLoginLinker. The list is serialized to JSON,
 * URL-escaped and posted, and the server's answer is passed on through static success and failure
 * events. A failed friend fetch raises OnFBGetFriendsFailed instead and sends nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.API;
using Belsavel.Social;

namespace Belsavel.Core
{
	public class FBFriendUpdater : MonoBehaviour , IAPIRequestObserver
	{
		public delegate void FBFriendsUpdatedEventCallback();
		public delegate void FBFriendsUpdatedFailedCallback(ErrorMessage message);
		public delegate void FBGetFriendsFailedCallback(string message);

		/// <summary>
		/// These static events start with empty handlers, so they can be raised without
		/// subscribers.
		/// </summary>
		public static event FBGetFriendsFailedCallback  OnFBGetFriendsFailed = (message) => { };
		public static event FBFriendsUpdatedEventCallback OnServerFBFriendsUpdatedSuccess = () => { };
		public static event FBFriendsUpdatedFailedCallback  OnServerFBFriendsUpdatedFailed = (message) => { };

		private FBUserProfile _fbProfile;

		private void Awake()
		{			
			FBLoginLinker.OnServerFBLoginSuccess += HandleOnServerFBLoginSuccess;
			Soomla.Profile.ProfileEvents.OnSoomlaProfileInitialized += CheckIfConnected;
		}
		
		private void OnDestroy()
		{
			FBLoginLinker.OnServerFBLoginSuccess -= HandleOnServerFBLoginSuccess;	
			Soomla.Profile.ProfileEvents.OnSoomlaProfileInitialized -= CheckIfConnected;
		}

		private void CheckIfConnected()
		{
			if(FacebookHelper.Instance.IsConnected) {
				FacebookHelper.Instance.GetFriendsPlayingGame(DidGetFriendsPlayingGameSuccess, DidGetFriendsPlayingGameFailure);
			}
		}

		public void HandleOnServerFBLoginSuccess(string[] appRequests)
		{
			FacebookHelper.Instance.GetFriendsPlayingGame(DidGetFriendsPlayingGameSuccess, DidGetFriendsPlayingGameFailure);
		}

		private void DidGetFriendsPlayingGameSuccess(List <FBUserProfile> fbFriends)
		{
			string json = SerializeFbFriendsIntoJSON(fbFriends);
			SendFBFriendListToServer(json);
		}

		private void DidGetFriendsPlayingGameFailure(string message)
		{
			OnFBGetFriendsFailed(message);
		}

		private string SerializeFbFriendsIntoJSON(List <FBUserProfile> fbFriends)
		{
			// Builds an object keyed by Facebook id, for example {"1":{"displayName":
			// "A"},"2":{"displayName": "B"}} for two friends; a name's quotes and backslashes are
			// escaped for JSON. The counter adds a comma only between entries, and an empty list
			// gives {}.
			string fbFriendsAsJson = "{";
			int i = 0;
			foreach (FBUserProfile friend in fbFriends) {
				fbFriendsAsJson += "\"" + friend.Fbuid + "\":{\"displayName\": \"" + friend.Username.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}";
				i++;
				if( i < fbFriends.Count) {
					fbFriendsAsJson += ",";
				}
			}
			fbFriendsAsJson += "}";

			return fbFriendsAsJson;
		}
	
		private void SendFBFriendListToServer(string json)
		{
			string escapedJSON = WWW.EscapeURL(json);
			FacebookUpdateGameFriendsMessage message = new FacebookUpdateGameFriendsMessage(escapedJSON);
			StormAPI.Instance.PerformRequest<FacebookUpdateGameFriendsMessage>(message, this);		
		}

		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
			OnServerFBFriendsUpdatedSuccess();
		}

		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
			OnServerFBFriendsUpdatedFailed(response.ErrorMessage);
		}
	}
}
