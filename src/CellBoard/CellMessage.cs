/*
 * The board of cells the player builds on, kept in the game context. A cell holds its item, the
 * craft running on it with its start time and fertilized flag, and a secondary item waiting to
 * be collected; it is ready once its readyTime has passed.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
	public interface ICellMessage
	{
		CellMessage BaseCell { get; }
	}

	[Serializable]
	[ProtoContract]
	public class CellMessage : ProtobufMessage, ICellMessage
	{
		[ProtoMember(1)] public ulong cellId;
		[ProtoMember(2)] public int itemId;
		[ProtoMember(3)] public int craftId;
		[ProtoMember(4)] public long startTime;
		[ProtoMember(5)] public int secondaryItemId;
		[ProtoMember(6)] public bool fertilized;
		[ProtoMember(7)] public long readyTime;

		public CellMessage BaseCell { get { return this; } }

		public bool IsReady()
		{
			return readyTime <= TimeUtils.Now;
		}

		public bool IsFertilized()
		{
			return fertilized;
		}

		public void SetIsFertilized(bool isFertilized)
		{
			fertilized = isFertilized;
		}
	}

	[Serializable]
	[ProtoContract]
	public class BoardMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int boardId;
		[ProtoMember(2)] public List<CellMessage> cells = new List<CellMessage>();
	}

	public class SharedBoard : GameContextModel<BoardMessage, SharedBoard>
	{
		public int BoardId { get { return Data.boardId; } }

		/// <summary>Null when the board has no cell with that id.</summary>
		public ICellMessage GetCellById(ulong cellId)
		{
			return Data.cells.Find(cell => cell.cellId == cellId);
		}
	}
}
