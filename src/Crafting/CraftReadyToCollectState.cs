/*
 * While the animator is in this state, selecting the craft cell collects the craft. The handler is
 * added on state enter and removed on exit and on destroy.
 */
using UnityEngine;

namespace Belsavel.Crafting
{
	public class CraftReadyToCollectState : CraftStateMachineBehaviour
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

		private void OnCraftCellSelected()
		{
			CraftCellBehaviour.CollectCraft();
		}
	}
}
