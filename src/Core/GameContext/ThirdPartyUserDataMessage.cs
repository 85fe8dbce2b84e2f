/*
 * The player's data from third-party services, kept in the user info; nothing reads it yet.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	[Serializable]
	[ProtoContract]
	public class ThirdPartyUserDataMessage : ProtobufMessage
	{
	}
}
