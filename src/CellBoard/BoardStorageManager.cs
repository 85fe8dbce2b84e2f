/*
 * The items the player has stored from the board, by item id, kept in the game context.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Items;

namespace Belsavel.CellBoard
{
	[Serializable]
	[ProtoContractTemplate]
	public class BoardStorageMessage : ProtobufDictionary<int, int>
	{
	}

	public class BoardStorageManager : GameContextModel<BoardStorageMessage, BoardStorageManager>
	{
		public int GetNumberInStorage(int itemId)
		{
			int count;
			return Data.data.TryGetValue(itemId, out count) ? count : 0;
		}

		public bool HasItem(int itemId, int quantity)
		{
			return GetNumberInStorage(itemId) >= quantity;
		}

		public bool HasItem(ItemQuantityMessage itemQuantity)
		{
			return HasItem(itemQuantity.itemId, itemQuantity.quantity);
		}

		/// <summary>Takes the items out; the count never goes below zero.</summary>
		public void UnstoreItem(int itemId, int quantity)
		{
			Data.data[itemId] = Math.Max(0, GetNumberInStorage(itemId) - quantity);
		}

		public void UnstoreItem(ItemQuantityMessage itemQuantity)
		{
			UnstoreItem(itemQuantity.itemId, itemQuantity.quantity);
		}

		/// <summary>
		/// Adds the items; the two flags say whether they come from the board and whether they
		/// were bought, which changes nothing in the count.
		/// </summary>
		public void StoreBoardItem(int itemId, int quantity, bool fromBoard, bool purchased)
		{
			Data.data[itemId] = GetNumberInStorage(itemId) + quantity;
		}

		public void StoreBoardItem(ItemQuantityMessage itemQuantity)
		{
			StoreBoardItem(itemQuantity.itemId, itemQuantity.quantity, false, false);
		}
	}
}
