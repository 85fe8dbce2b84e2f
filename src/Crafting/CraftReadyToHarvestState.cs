/*
 * While the animator is in this state, selecting the craft cell harvests it. The handler is added
 * on state enter and removed on exit and on destroy.
 */
using UnityEngine;

namespace Belsavel.Crafting
{
	public class CraftReadyToHarvestState : CraftStateMachineBehaviour
	{
		void OnDestroy()
		{
			CraftCellBehaviour.OnSelected -= OnCraftCellSelected;
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			CraftCellBehaviour.OnSelected += OnCraftCellSelected;
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			CraftCellBehaviour.OnSelected -= OnCraftCellSelected;
		}

		protected virtual void OnCraftCellSelected()
		{
			CraftCellBehaviour.HarvestCraft();
		}
	}
}
