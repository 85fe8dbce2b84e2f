/*
 * Animator state behaviour for the idle craft state; its enter and exit hooks do nothing.
 */
using UnityEngine;

namespace Belsavel.Crafting
{
	public class CraftIdleState : CraftStateMachineBehaviour
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}
}
