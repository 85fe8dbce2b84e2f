/*
 * State of the board controller's Animator after the goal is reached, while leftover moves are
 * turned into bonus points: each move left scores once as a special, then the level is won.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class AppBoardStateEndGameBonus : StateMachineBehaviour
    {
        public const string stateName = "EndGameBonus";

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            AppGameController controller = AppGameController.Instance;
            if (!controller.EndGameBonusDisabled())
            {
                controller.endGameBonusStarted = true;
                for (int i = 0; i < controller.MovesLeft(); i++)
                {
                    ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.Special);
                }
            }
        }
    }
}
