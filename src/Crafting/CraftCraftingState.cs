/*
 * On every animator update, sets CraftMaturityReached to true once the cell's craft time remaining
 * reaches zero.
 */
using UnityEngine;

namespace Belsavel.Crafting
{
	public class CraftCraftingState : CraftStateMachineBehaviour
	{
		public override void OnStateUpdate(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
		{
			if (CraftCellBehaviour.CraftTimeRemaining <= 0)
			{
				animator.SetBool("CraftMaturityReached", true);
			}
		}
	}
}
