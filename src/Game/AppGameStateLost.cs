/*
 * The level is lost: the attempt is recorded for the player, and the map is shown again.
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
            ApplicationController.Instance.TransitionToMap();
        }
    }
}
