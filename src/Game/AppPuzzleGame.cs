/*
 * The model of one puzzle level next to AppGameController: its level data, moves made and left,
 * the win condition and score, and whether a move or touch is allowed now.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Levels;

namespace Belsavel.Game
{
    public class AppPuzzleGame : MonoBehaviour
    {
        public AppLevelDataMessage levelData;
        public int movesLeft;
        public int movesMade;
        public bool preGameStarted;
        public bool impossibleGame;
        public bool GameWon;
        public WinConditionRecipe WinCondition;
        public ScoreCalculator ScoreCalculator;
        AppPuzzleBoard _board;
        bool _inTutorial;

        public void SetupForLevel(ILevelDataMessage data, AppPuzzleBoard board)
        {
            levelData = (AppLevelDataMessage)data;
            _board = board;
            movesLeft = levelData.appLevel.moves;
            movesMade = 0;
            preGameStarted = false;
            impossibleGame = false;
            GameWon = false;
            _inTutorial = false;
            if (ScoreCalculator != null)
            {
                ScoreCalculator.Stop();
            }
            ScoreCalculator = new ScoreCalculator();
            WinCondition = new WinConditionRecipe(levelData.appLevel.goal);
        }

        public void MakeMove()
        {
            movesMade++;
            movesLeft--;
        }

        /// <summary>
        /// A swap, already made on the board, counts when it forms a match at either slot or
        /// moves a type destroyer.
        /// </summary>
        public bool ValidMove(TileSlot[] tileSlotsSwapped)
        {
            foreach (TileSlot slot in tileSlotsSwapped)
            {
                TilePrimaryPropertySpecial special = slot.TileObject.PrimaryProperty as TilePrimaryPropertySpecial;
                if ((special != null && special.message.specialType == SpecialTileType.TypeDestroyer) || _board.HasMatchAt(slot))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ValidTouch(TileSlot slot)
        {
            return slot != null && slot.HasTile() && slot.TileObject.PrimaryProperty.CanBeSwapped();
        }

        public bool CanCurrentlyMakeMoves()
        {
            return !GameWon && !impossibleGame && !WinCondition.ReachedGoal();
        }

        public bool CanStillMakeMoves()
        {
            return movesLeft > 0 && !impossibleGame;
        }

        public bool CanCreateSpecialTileType(SpecialTileType specialTileType)
        {
            return specialTileType != SpecialTileType.None;
        }

        public bool EndGameBonusDisabled()
        {
            return levelData.appLevel.endGameBonusDisabled;
        }

        public bool InTutorial()
        {
            return _inTutorial;
        }

        /// <summary>
        /// Levels carry no tutorial steps, so leaving the pre-game starts none.
        /// </summary>
        public void StartTutorial(AppPuzzleBoard board)
        {
            _inTutorial = false;
        }

        public bool ValidBoostSlotSelectedForTutorial(TileSlot slot)
        {
            return !_inTutorial;
        }

        public bool IsRecipeType(IRecipeIngredient recipeIngredient)
        {
            return WinCondition.recipeManager.recipes.Exists(recipe => recipeIngredient.FulfillsRecipe(recipe.type));
        }

        /// <summary>
        /// The babies' encore after a win lasts until the last ingredient has landed.
        /// </summary>
        public bool IsBabiesEncoreComplete()
        {
            return !WinCondition.HasTilesFlyingToRecipe();
        }
    }
}
