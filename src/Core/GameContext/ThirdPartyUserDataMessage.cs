/*
 * The player's data from third-party services, kept in the user info: the times (Unix seconds) at
 * which the player redeemed gifts from friends.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	[Serializable]
	[ProtoContract]
	public class ThirdPartyUserDataMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<int> giftRedeemTimes = new List<int>();
	}
}
