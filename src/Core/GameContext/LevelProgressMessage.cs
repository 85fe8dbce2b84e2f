/*
 * The player's result on one level: stars earned and best score.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	[Serializable]
	[ProtoContract]
	public class LevelProgressMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int levelId;

		[ProtoMember(2)]
		public int stars;

		[ProtoMember(3)]
		public int highScore;
	}
}
