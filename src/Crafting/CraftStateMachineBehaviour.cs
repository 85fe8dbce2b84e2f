/*
 * Base for the craft animator states; CraftCellBehaviour must be assigned first, because Cell and
 * CellCenter look through it on each read.
 */
using Belsavel.CellBoard;
using UnityEngine;

namespace Belsavel.Crafting
{
	public abstract class CraftStateMachineBehaviour : StateMachineBehaviour
	{
		public CraftCellBehaviour CraftCellBehaviour { get; set; }
		public Cell Cell { get { return CraftCellBehaviour.GetComponent<Cell>(); } }
		public Transform CellCenter { get { return Cell.pivot; } }
	}
}
