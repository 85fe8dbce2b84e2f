/*
 * The end-of-level screen after a win: the score, whether the level or the high score is new,
 * and the babies the player got. Closing it returns to the map.
 */
using System.Collections.Generic;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class LevelCompletion
    {
        AppPuzzleGame _game;

        public LevelCompletion(AppPuzzleGame game)
        {
            _game = game;
        }

        public void DoLevelCompletion(bool wonNewLevel, bool newHighScore, List<int> babiesAcquired)
        {
            ViewManagerRegistry.MainViewManager.Create<Popup>(wonNewLevel ? "LevelCompletionNewLevel" : "LevelCompletion", delegate(Popup popup)
            {
                popup.OnClosed += ApplicationController.Instance.TransitionToMap;
                popup.Show();
            });
        }
    }
}
