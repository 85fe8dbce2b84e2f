/*
 * Records the end of a level for the player. A won level gets its progress (one star and the
 * score, each kept only if better than before) and gives back the energy its start took; either
 * way a FinishLevel change event tells the server the result.
 */
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Energy;
using Belsavel.Game.ChangeEvents;

namespace Belsavel.Game
{
    public class FinishLevel
    {
        public AppPuzzleGame game;
        public PuzzleLevelProgressDictionary levelProgressDictionary;
        public IEnergyManager energyManager;
        public AppBoardController.LevelState levelState;

        public void DoFinishLevelActions(bool won)
        {
            int levelId = game.levelData.LevelData.levelId;
            int score = game.ScoreCalculator.Score;
            int stars = won ? 1 : 0;
            if (won)
            {
                levelProgressDictionary.UpdateLevelProgress(levelId, stars, score);
                energyManager.AddToEnergy(game.levelData.LevelData.energyCost, false);
            }

            FinishLevelChangeEventMessage changeEvent = new FinishLevelChangeEventMessage();
            changeEvent.levelNumber = levelId;
            changeEvent.won = won;
            changeEvent.score = score;
            changeEvent.stars = stars;
            changeEvent.movesMade = levelState.movesMadeAtEnd;
            Singleton<ChangeEventController>.Instance.AddChangeEvent(changeEvent);
        }
    }
}
