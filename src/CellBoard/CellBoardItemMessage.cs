/*
 * How the cell board holds an item: an on-board item stays on its cell until the player collects
 * it, any other item goes to storage.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
	[ProtoContract]
	[Serializable]
	public class CellBoardItemMessage : ProtobufMessage
	{
		[ProtoMember(1)] public bool onBoard;

		public bool IsOnBoardItem()
		{
			return onBoard;
		}
	}
}
