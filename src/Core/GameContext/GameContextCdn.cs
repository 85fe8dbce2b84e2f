/*
 * The game context's own record: the content CDN version that content URLs carry.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	[Serializable]
	[ProtoContract]
	public class GameContextMessage : ProtobufMessage
	{
		[ProtoMember(1)] public string contentCdnVersion;
	}

	public class GameContextCdn : GameContextModel<GameContextMessage, GameContextCdn>
	{
		public string ContentCdnVersion { get { return Data.contentCdnVersion; } }
	}
}
