/*
 * The Facebook requests to the game server: linking the player's Facebook account (its id, the
 * profile and pending app requests as URL-escaped JSON, and the access token encrypted with
 * EncryptRijndael), unlinking it, and posting the friends who also play.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class FacebookLoginMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }

		[ProtoMember(2)]
		public string fbuid;

		[ProtoMember(3)]
		public string profile;

		[ProtoMember(4)]
		public string appRequests;

		[ProtoMember(5)]
		public string accessToken;

		public FacebookLoginMessage()
		{
			RequestMessage = new RequestMessage("facebookLogin");
		}

		public void Setup(string fbuid, string profile, string appRequests, string accessToken)
		{
			this.fbuid = fbuid;
			this.profile = profile;
			this.appRequests = appRequests;
			this.accessToken = EncryptRijndael.EncryptString(accessToken);
		}
	}

	[ProtoContract]
	public class FacebookLogoutMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }

		public FacebookLogoutMessage()
		{
			RequestMessage = new RequestMessage("facebookLogout");
		}
	}

	[ProtoContract]
	public class FacebookUpdateGameFriendsMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }

		[ProtoMember(2)]
		public string friends;

		public FacebookUpdateGameFriendsMessage() { }

		public FacebookUpdateGameFriendsMessage(string friends)
		{
			RequestMessage = new RequestMessage("facebookUpdateGameFriends");
			this.friends = friends;
		}
	}
}
