/*
 * The level data every app shares: the level's id and the energy it costs to play, and the kind
 * of goal a level has.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public enum LevelType
	{
		Sequential,
		Mining,
		FlyingGopher,
		Sleepy,
		Wave
	}

	public interface ILevelDataMessage
	{
		LevelDataMessage LevelData { get; }
	}

	[Serializable]
	[ProtoContract]
	public class LevelDataMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int levelId;
		[ProtoMember(2)] public int energyCost;
	}
}
