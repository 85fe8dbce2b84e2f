/*
 * Play. Once the board is idle and nothing flies to a recipe, a reached goal wins the level
 * (after the board's end-game bonus has scored the moves left, unless it is disabled), no moves
 * left opens the upsell, and a forced loss (moves set below zero) loses it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Game
{
    public class AppGameStatePlaying : AppGameStateBehaviour
    {
        public const string stateName = "Playing";

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            AppPuzzleGame game = gameController.PuzzleGame;
            if (game.GameWon || !gameController.BoardIsIdle() || gameController.BoardAnimating() || gameController.HasTilesFlyingToRecipe())
            {
                return;
            }
            if (gameController.ReachedGoal())
            {
                if (!gameController.endGameBonusStarted && !gameController.EndGameBonusDisabled())
                {
                    StateMachineUtils.TransitionToState(GameObject.FindGameObjectWithTag("BoardController").GetComponent<Animator>(), AppBoardStateEndGameBonus.stateName);
                }
                bool wonNewLevel = !gameController.HasCompletedLevel(game.levelData.LevelData.levelId);
                bool newHighScore = gameController.IsNewHighScore();
                gameController.WinGame();
                gameController.UpdateUserAfterGame(true);
                gameController.ShowLevelCompletion(wonNewLevel, newHighScore, new List<int>());
            }
            else if (gameController.MovesLeft() < 0)
            {
                gameController.LoseLevel();
            }
            else if (gameController.MovesLeft() == 0)
            {
                StateMachineUtils.TransitionToState(animator, AppGameStateUpsell.stateName);
            }
        }
    }
}
