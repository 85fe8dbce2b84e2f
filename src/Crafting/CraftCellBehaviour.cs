/*
 * A craft cell on the board. It runs the craft models for its cell and hands itself to the craft
 * states of its animator, whose triggers follow the cell: CraftStarted when a craft starts on it,
 * Harvested after a harvest and Collected after its product is collected, or at once when the
 * harvest stored it (the crafting state sets CraftMaturityReached itself). Select, a tap on the
 * cell, raises OnSelected, which the ready states answer.
 */
using System;
using UnityEngine;
using Belsavel.CellBoard;

namespace Belsavel.Crafting
{
	public class CraftCellBehaviour : MonoBehaviour
	{
		public ulong cellId;
		public event Action OnSelected = () => {};

		Animator _animator;
		int _productQuantity;

		void Awake()
		{
			_animator = GetComponent<Animator>();
			foreach (CraftStateMachineBehaviour state in _animator.GetBehaviours<CraftStateMachineBehaviour>())
			{
				state.CraftCellBehaviour = this;
			}
			CraftModel.OnCellCraftStarted += HandleCellCraftStarted;
		}

		void OnDestroy()
		{
			CraftModel.OnCellCraftStarted -= HandleCellCraftStarted;
		}

		void HandleCellCraftStarted(ulong startedCellId, int craftId)
		{
			if (startedCellId == cellId)
			{
				_animator.SetBool("CraftMaturityReached", false);
				_animator.SetTrigger("CraftStarted");
			}
		}

		public int CraftTimeRemaining
		{
			get { return new CraftModel(cellId).CraftTimeRemaining; }
		}

		public void Select()
		{
			OnSelected();
		}

		public void HarvestCraft()
		{
			CellMessage cell = SharedBoard.Instance.GetCellById(cellId).BaseCell;
			int craftId = cell.craftId;
			if (new HarvestCraftModel(cellId).HarvestCraft())
			{
				_productQuantity = CraftList.Instance[craftId].BaseCraft.product.quantity;
				_animator.SetTrigger("Harvested");
				// A product that went to storage at once leaves nothing to collect.
				if (cell.secondaryItemId == 0)
				{
					_animator.SetTrigger("Collected");
				}
			}
		}

		/// <summary>Moves the product waiting on the cell into storage, as many as the harvested craft makes.</summary>
		public void CollectCraft()
		{
			CellMessage cell = SharedBoard.Instance.GetCellById(cellId).BaseCell;
			BoardStorageManager.Instance.StoreBoardItem(cell.secondaryItemId, _productQuantity, true, false);
			cell.secondaryItemId = 0;
			_animator.SetTrigger("Collected");
		}
	}
}
