/*
 * Harvests a finished craft from one board cell. HarvestCraft checks the craft id and the cell
 * state, queues a change event with the product item id and notifies listeners. It then clears the
 * craft from the cell and parks the product id in secondaryItemId, which blocks new crafts until
 * cleared, and StoreProductIfNecessary moves a product that is not an on-board item, with its
 * quantity, into the board storage at once. A failed check records -1 for ErrorCode, which
 * otherwise starts at 0.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Events;
using Belsavel.Items;
using UnityEngine;

namespace Belsavel.Crafting
{
	public class HarvestCraftModel : ErrorHandling.IErrorTracker, IHarvestCraftModel
	{
		public delegate void CellHarvestCallback(ulong cellId, int craftId, int productItemId);
		/// <summary>
		/// An empty lambda default lets HarvestCraft invoke it with no subscribers.
		/// </summary>
		public static CellHarvestCallback CellHarvested = (cellId, craftId, productItemId) =>{};

		protected ICellMessage _cellMessage;
		protected int _errorCode;

		public HarvestCraftModel(ulong cellId)
		{
			_cellMessage = GameContextModel<BoardMessage, SharedBoard>.Instance.GetCellById(cellId);
		}


		#region Properties

		protected int CraftId
		{
			get { return _cellMessage.BaseCell.craftId; }
		}

		protected ulong CellId
		{
			get { return _cellMessage.BaseCell.cellId; }
		}

		#endregion

		#region Model Management

		public virtual bool CanHarvestCraft()
		{
			if (!GameContextModel<CraftDictionaryMessage, CraftList>.Instance.ContainsKey(CraftId)) { return false; }
			if (!CanCellHarvestCraft()) { return false; }

			return true;
		}

		/// <summary>
		/// Needs a ready cell with a running craft and start time, and no secondary item already
		/// waiting; no time-remaining test is made here.
		/// </summary>
		protected virtual bool CanCellHarvestCraft()
		{
			if (!_cellMessage.BaseCell.IsReady())
			{
				return false;
			}

			if (_cellMessage.BaseCell.craftId <= 0)
			{
				return false;
			}

			// Assume a secondaryItemId greater than 0 means there is an item for another action, such as a reward to collect.
			if (_cellMessage.BaseCell.secondaryItemId > 0)
			{
				return false;
			}

			if (_cellMessage.BaseCell.startTime <= 0)
			{
				return false;
			}

			return true;
		}

		#endregion

		#region Interaction

		public virtual bool HarvestCraft()
		{
			if (!CanHarvestCraft())
			{
				_errorCode = -1;
				return false;
			}

			var craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance[CraftId];
			var productItemId = craftMessage.BaseCraft.product.itemId;

			//Send the change event to get the harvest at it's new spot.
			var harvestCraftChangeEvent = new HarvestCraftChangeEventMessage(CellId, productItemId);
			// The change event, callback and broadcast all read CraftId from the cell, so they
			// must run before craftId is zeroed below.
			ChangeEventController.Instance.AddChangeEvent(harvestCraftChangeEvent);

			// Every craft leaves you with a product.
			CellHarvested(CellId, CraftId, productItemId);
			EventManager.BroadcastEvent(new HarvestCraftEvent(CraftId));

			_cellMessage.BaseCell.craftId = 0;
			_cellMessage.BaseCell.startTime = 0;
			// The product id stays here, so CanCellStartCraft and the fertilize and harvest checks
			// refuse this cell until it is cleared.
			_cellMessage.BaseCell.secondaryItemId = productItemId;
			_cellMessage.BaseCell.SetIsFertilized(false);


			// Some crafts are stuck until the user acts.
			StoreProductIfNecessary(craftMessage.BaseCraft.product.quantity);
			return true;
		}

		public virtual int ErrorCode()
		{
			return _errorCode;
		}

		protected virtual void StoreProductIfNecessary(int quantity)
		{
			// HarvestCraft has already cleared craftId and parked the product id here.
			var productItemId = _cellMessage.BaseCell.secondaryItemId;

			var itemMessage = GameContextModel<ItemDictionaryMessage, CellBoardItemList>.Instance.LoadById(productItemId);
			// Returns with the product left in secondaryItemId when the item is unknown or is an
			// on-board item.
			if (itemMessage == null)
				return;

			if (itemMessage.CellBoardItem.IsOnBoardItem())
				return;

			_cellMessage.BaseCell.secondaryItemId = 0;

			// The harvest change event queued above already tells the server of this product.
			BoardStorageManager.Instance.StoreBoardItem(productItemId, quantity, true, false);
		}

		#endregion

	}
}
