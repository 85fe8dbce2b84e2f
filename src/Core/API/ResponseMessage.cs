/*
 * The game server's answer to one request: an error, or the game context values it updates: text
 * values (such as SystemDataVersion) and model messages by name (the player's UserInfo, the
 * order board's OrderTickets, the friends' Leaderboard, and DisplayNotices with a maintenance
 * error). A request that got no answer is a connection error.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.DisplayNotice;
using Belsavel.Game;
using Belsavel.OrderBoard;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class ResponseMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public ErrorMessage errorMessage;

		[ProtoMember(2)]
		public Dictionary<string, string> gameContext = new Dictionary<string, string>();

		[ProtoMember(3)]
		public DisplayNoticesMessage displayNotices;

		[ProtoMember(4)]
		public AppUserInfoMessage userInfo;

		[ProtoMember(5)]
		public OrderTicketListMessage orderTickets;

		[ProtoMember(6)]
		public StringToIntDictionaryMessage leaderboard;

		bool _isConnectionError;

		public ErrorMessage ErrorMessage { get { return errorMessage; } }
		public bool IsConnectionError { get { return _isConnectionError; } }
		public bool IsMaintenanceError { get { return errorMessage != null && errorMessage.IsMaintenanceError; } }

		public Dictionary<string, ProtobufMessage> deserializedModelMessages
		{
			get
			{
				var models = new Dictionary<string, ProtobufMessage>();
				if (userInfo != null)
				{
					models["UserInfo"] = userInfo;
				}
				if (orderTickets != null)
				{
					models["OrderTickets"] = orderTickets;
				}
				if (leaderboard != null)
				{
					models["Leaderboard"] = leaderboard;
				}
				if (displayNotices != null)
				{
					models["DisplayNotices"] = displayNotices;
				}
				return models;
			}
		}

		public static ResponseMessage ConnectionError(string error)
		{
			return new ResponseMessage { errorMessage = new ErrorMessage(error, 0), _isConnectionError = true };
		}
	}
}
