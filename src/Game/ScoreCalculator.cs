/*
 * Adds up a level's score. Removals anywhere on the board report their kind through the static
 * TriggerScoreUpdatedForType, and the calculator of the running level adds the points the app
 * constants give for that kind.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Game
{
    public class ScoreCalculator
    {
        public enum ScoreType
        {
            NormalRemoval = 1,
            BlastRemoval = 2,
            PropertyRemoval = 3,
            Special = 4
        }

        static event Action<ScoreType> OnScoreUpdatedForType = delegate { };

        public int Score;

        public static void TriggerScoreUpdatedForType(ScoreType scoreType)
        {
            OnScoreUpdatedForType(scoreType);
        }

        public ScoreCalculator()
        {
            OnScoreUpdatedForType += AddScore;
        }

        /// <summary>
        /// Stops counting; called when the next level replaces this calculator.
        /// </summary>
        public void Stop()
        {
            OnScoreUpdatedForType -= AddScore;
        }

        void AddScore(ScoreType scoreType)
        {
            Score += GameContextModel<AppConstantsMessage, AppConstants>.Instance.ScoreForScoreType(scoreType);
        }
    }
}
