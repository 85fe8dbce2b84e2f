/*
 * Before play: the board is shown and boosts can be placed. Once the board has moved into play
 * the level leaves the pre-game for Playing.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class AppGameStatePreGame : AppGameStateBehaviour
    {
        public const string stateName = "PreGame";

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            AppBoardController boardController = GameObject.FindGameObjectWithTag("BoardController").GetComponent<AppBoardController>();
            if (boardController.inGame && gameController.BoardIsIdle())
            {
                gameController.LeavingPreGame();
                StateMachineUtils.TransitionToState(animator, AppGameStatePlaying.stateName);
            }
        }
    }
}
