/*
 * The player's progress per level, read from the puzzle user info in the game context. A level
 * with no record yet gets one from LevelProgressFactory when its result is recorded; listeners of
 * OnLevelProgressUpdated hear the level id.
 */
using System;
using System.Collections.Generic;
using Belsavel.Levels;

namespace Belsavel.Core.GameContext
{
	public class PuzzleLevelProgressDictionary : GameContextModel<IPuzzleUserInfoMessage, PuzzleLevelProgressDictionary>
	{
		public static event Action<int> OnLevelProgressUpdated;

		public ILevelProgressFactory LevelProgressFactory { get; set; }

		public ILevelProgressMessage LevelProgressForLevel(int levelId)
		{
			if (Data == null || Data.PuzzleUserInfo == null)
			{
				return null;
			}
			return Data.PuzzleUserInfo.levelProgress.GetValueOrDefault(levelId);
		}

		public int HighScoreForLevel(int levelId)
		{
			ILevelProgressMessage progress = LevelProgressForLevel(levelId);
			return progress == null ? 0 : progress.LevelProgress.highScore;
		}

		/// <summary>
		/// Keeps the best stars and score of this and earlier plays.
		/// </summary>
		public void UpdateLevelProgress(int levelId, int stars, int score)
		{
			ILevelProgressMessage progress = LevelProgressForLevel(levelId);
			if (progress == null)
			{
				progress = LevelProgressFactory.MakeLevelProgress();
				progress.LevelProgress.levelId = levelId;
				Data.PuzzleUserInfo.levelProgress[levelId] = progress;
			}
			progress.LevelProgress.stars = Math.Max(progress.LevelProgress.stars, stars);
			progress.LevelProgress.highScore = Math.Max(progress.LevelProgress.highScore, score);
			if (OnLevelProgressUpdated != null)
			{
				OnLevelProgressUpdated(levelId);
			}
		}
	}
}
