/*
 * The level is lost: the attempt is recorded for the player.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class AppGameStateLost : AppGameStateBehaviour
    {
        public const string stateName = "Lost";

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            gameController.UpdateUserAfterGame(false);
        }
    }
}
