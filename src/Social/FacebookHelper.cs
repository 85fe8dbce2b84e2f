/*
 * The player's Facebook account through the Facebook SDK: whether it is connected, its access
 * token, the friends who also play, the pending app requests and profile picture links. Graph
 * answers come as JSON objects whose "data" array holds the entries.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Belsavel.Core;

namespace Belsavel.Social
{
	public class FacebookHelper : Singleton<FacebookHelper>
	{
		public bool IsConnected { get { return FB.IsLoggedIn; } }

		public string MyAccessToken
		{
			get { return AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.TokenString : null; }
		}

		public void GetFriendsPlayingGame(Action<List<FBUserProfile>> success, Action<string> failure)
		{
			GetGraphData("/me/friends?fields=installed,name", entries =>
			{
				var friends = new List<FBUserProfile>();
				foreach (JSONObject entry in entries)
				{
					if (entry.HasField("installed") && entry["installed"].b)
					{
						friends.Add(new FBUserProfile(entry["id"].str, entry["name"].str));
					}
				}
				success(friends);
			}, failure);
		}

		public void GetAllAppRequests(Action<List<JSONObject>> success, Action<string> failure)
		{
			GetGraphData("/me/apprequests", success, failure);
		}

		public string GraphProfilePictureUrlForFbuid(string fbuid, string imageSize)
		{
			return string.Format("https://graph.facebook.com/{0}/picture?type={1}", fbuid, imageSize);
		}

		void GetGraphData(string query, Action<List<JSONObject>> success, Action<string> failure)
		{
			FB.API(query, HttpMethod.GET, result =>
			{
				if (result.Error != null)
				{
					failure(result.Error);
					return;
				}
				JSONObject data = new JSONObject(result.RawResult)["data"];
				success(data != null ? data.list : new List<JSONObject>());
			});
		}
	}
}
