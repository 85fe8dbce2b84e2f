/*
 * The player's puzzle data: the progress on each level, keyed by level id. The progress messages
 * are of the app's own type (made by the level-progress factory), so each one is sent with its
 * concrete type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.Levels;

namespace Belsavel.Core.GameContext
{
	[Serializable]
	[ProtoContract]
	public class PuzzleUserInfoMessage : ProtobufMessage
	{
		[ProtoMember(1, DynamicType = true)]
		public Dictionary<int, ILevelProgressMessage> levelProgress = new Dictionary<int, ILevelProgressMessage>();
	}
}
