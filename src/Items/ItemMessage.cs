/*
 * An item of the game's catalogue: its id and, for items of the cell board, how the board holds
 * it. ItemDictionaryMessage is the catalogue by item id.
 */
using System;
using ProtoBuf;
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	[ProtoContract]
	[Serializable]
	public class ItemMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public CellBoardItemMessage cellBoardItem;

		public CellBoardItemMessage CellBoardItem { get { return cellBoardItem; } }
	}

	[Serializable]
	[ProtoContractTemplate(true)]
	public class ItemDictionaryMessage : ProtobufDictionary<int, object>
	{
	}
}
