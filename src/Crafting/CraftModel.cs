/*
 * Starts and fertilizes a timed craft on one board cell, which is fetched by id at construction.
 * StartCraft runs the CanStartCraft checks, charges currency, removes parts and queues a change
 * event, then stamps the cell with craftId and start time and announces the start. Fertilize
 * checks the cell and the favor balance, then spends favor points and marks the cell fertilized.
 * Virtual hooks let subclasses change each check and step.
 */
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.CellBoard;
using Belsavel.Currency;
using Belsavel.Events;
using UnityEngine;

namespace Belsavel.Crafting
{
	public class CraftModel : ICraftModel
	{
		public delegate void CellCraftStartCallback(ulong cellId, int craftId);
		/// <summary>
		/// An empty lambda, so invoking it with no subscribers does nothing.
		/// </summary>
		public static CellCraftStartCallback OnCellCraftStarted = (cellId, craftId) => {};

		public CraftModel(ulong cellId)
		{
			_cellMessage = GameContextModel<BoardMessage, SharedBoard>.Instance.GetCellById(cellId);
		}

		protected ICellMessage _cellMessage;
		protected ICraftMessage _craftMessage;

		protected ulong CellId
		{
			get { return _cellMessage.BaseCell.cellId; }
		}

		#region Harvest Crafting

		/// <summary>
		/// Stops at the first failed check. The key check comes first because the CraftUtils
		/// helpers index the list without one. The base IsCraftUnlocked returns true, so the level
		/// rule can only block a start in a subclass that overrides it.
		/// </summary>
		protected virtual bool CanStartCraft(int craftId)
		{
			var crafts = GameContextModel<CraftDictionaryMessage, CraftList>.Instance;
			if (!crafts.ContainsKey(craftId)) { return false; }

			if (!CanCellStartCraft(craftId)) { return false; }

			if (!HasAllPartsForCraft(craftId)) { return false; }

			if (!CraftUtils.IsLevelHighEnoughForCraft(craftId) && !IsCraftUnlocked(craftId))
			{
				return false;
			}

			if (!CraftUtils.CanAffordCraft(craftId)) { return false; }

			return true;
		}

		/// <summary>
		/// Needs a ready cell with no running craft. A harvested cell keeps its product in
		/// secondaryItemId, so it is refused until that is cleared.
		/// </summary>
		protected virtual bool CanCellStartCraft(int craftId)
		{
			if (!_cellMessage.BaseCell.IsReady() || _cellMessage.BaseCell.craftId > 0)
			{
				return false;
			}

			// Assume secondaryItemId greater than 0 means there is an item for another action, such as a reward to collect.
			if (_cellMessage.BaseCell.secondaryItemId > 0)
			{
				return false;
			}
			return true;
		}

		protected virtual bool HasAllPartsForCraft(int craftId)
		{
			return CraftUtils.HasAllPartsForCraft(craftId);
		}

		protected virtual bool IsCraftUnlocked(int craftId) { return true; }

		public virtual bool StartCraft(int craftId)
		{
			if (!CanStartCraft(craftId))
			{
				return false;
			}

			// Nothing is charged unless every check passed. Once craftId is set, CanCellStartCraft
			// refuses another start on this cell.
			ChargeForCraft(craftId);
			ConsumePartsForCraft(craftId);
			SendChangeEventForCraft(craftId, CellId);
			TrackQuestForCraft(craftId, CellId);

			_cellMessage.BaseCell.startTime = TimeUtils.Now;
			_cellMessage.BaseCell.craftId = craftId;
			// Clears the cached message so CraftMessage reloads for the new craftId.
			_craftMessage = null;

			EventManager.BroadcastEvent(new StartCraftEvent(craftId));
			EventManager.BroadcastEvent(new StartCraftWithItemIdEvent(_cellMessage.BaseCell.itemId));

			OnCellCraftStarted(_cellMessage.BaseCell.cellId, craftId);

			return true;
		}

		protected virtual void ChargeForCraft(int craftId)
		{
			CraftUtils.ChargeForCraft(craftId);
		}

		protected virtual void ConsumePartsForCraft(int craftId)
		{
			CraftUtils.ConsumePartsForCraft(craftId);
		}

		protected virtual void SendChangeEventForCraft(int craftId, ulong cellId)
		{
			var message = new Core.ChangeEvents.StartCraftChangeEventMessage(craftId, cellId);
			ChangeEventController.Instance.AddChangeEvent(message);
		}

		protected virtual void TrackQuestForCraft(int craftId, ulong cellId) { }

		#endregion

		#region Harvest Fertilizing


		public virtual bool Fertilize()
		{
			if(!CanFertilize()) { return false; }

			// CanFertilize has already confirmed that the favor balance covers FertilizeCost.
			SendFertilizeChangeEvent();

			// Spend the credits.
			CurrencyManager.Instance.SpendCurrency(FertilizeCost, CurrencyType.FAVORPOINTS);

			// Apply fertilization.
			_cellMessage.BaseCell.SetIsFertilized(true);
			return true;
		}



		protected bool CanFertilize()
		{
			if(!CanCellBeFertilized()){return false;}

			if (!CurrencyManager.Instance.CheckIfUserCanAfford(FertilizeCost, CurrencyType.FAVORPOINTS))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Needs a ready cell with a running craft (positive craftId and startTime), no pending
		/// secondary item, and a craft id found in the list that is not yet fertilized, has a
		/// fertilize cost and still has time left.
		/// </summary>
		protected virtual bool CanCellBeFertilized()
		{
			if (!_cellMessage.BaseCell.IsReady())
			{
				return false;
			}

			if (_cellMessage.BaseCell.craftId <= 0)
			{
				// If not in a craft state, cell is not fertilizable.
				return false;
			}

			if (_cellMessage.BaseCell.startTime <= 0)
			{
				return false;
			}

			// Assume secondaryItemId greater than 0 means there is an item for another action, such as a reward to collect.
			if (_cellMessage.BaseCell.secondaryItemId > 0)
			{
				return false;
			}

			if(!GameContextModel<CraftDictionaryMessage, CraftList>.Instance.ContainsKey(_cellMessage.BaseCell.craftId)) { return false; }
			var craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance[_cellMessage.BaseCell.craftId];

			if (_cellMessage.BaseCell.IsFertilized() || craftMessage.BaseCraft.fertilizeCost <= 0 || CraftTimeRemaining <= 0)
			{
				return false;
			}

			return true;
		}

		protected virtual void SendFertilizeChangeEvent()
		{
			// Send the fertilize event.
			var message = new Core.ChangeEvents.FertilizeCraftChangeEventMessage(_cellMessage.BaseCell.cellId);
			ChangeEventController.Instance.AddChangeEvent(message);
		}

		#endregion

		#region Useful Convenience Getters

		/// <summary>
		/// Loaded lazily and cached until StartCraft clears it. An unknown id yields null, which
		/// FertilizeCost and CraftMaturity turn into 0.
		/// </summary>
		protected ICraftMessage CraftMessage
		{
			get
			{
				if (_craftMessage == null)
				{
					_craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance.LoadById(_cellMessage.BaseCell.craftId);
				}
				return _craftMessage;
			}
		}

		public virtual int FertilizeCost
		{
			get
			{
				if(null == CraftMessage) { return 0; }
				return CraftMessage.BaseCraft.fertilizeCost;
			}
		}

		public virtual int CraftMaturity
		{
			get
			{
				if(null == CraftMessage) { return 0; }
				return CraftMessage.BaseCraft.GetMaturity();
			}
		}

		public int CraftTimeElapsed
		{
			get
			{
				// A zero startTime means nothing has started; otherwise elapsed is TimeUtils.Now
				// minus startTime, truncated to int.
				if (0 == _cellMessage.BaseCell.startTime) { return 0; }
				return (int)(TimeUtils.Now - _cellMessage.BaseCell.startTime);
			}
		}

		public int CraftTimeRemaining
		{
			get
			{
				// A fertilized (sped-up) craft has no time left.
				if (_cellMessage.BaseCell.IsFertilized()) { return 0; }
				// A maturity of 300 with 120 elapsed gives 180; with 400 elapsed it gives 0, not
				// -100.
				return Mathf.Max(0, CraftMaturity - CraftTimeElapsed);
			}
		}

		#endregion

	}
}
