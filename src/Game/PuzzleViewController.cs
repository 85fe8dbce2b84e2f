/*
 * The puzzle screen around the board: it shows the moves left and the score of the running game
 * and refreshes whenever the game controller reports an update.
 */
using Belsavel.UI;

namespace Belsavel.Game
{
    public class PuzzleViewController
    {
        public AppPuzzleGame puzzleGame;
        public int movesLeftShown;
        public int scoreShown;
        public static PuzzleViewController Current;

        public static void Present(PuzzleViewController controller)
        {
            ViewPresentationManager.Instance.Push(controller.ShowView, ViewPresentation.Immediate);
        }

        void ShowView()
        {
            if (Current != null)
            {
                AppGameController.OnGameControllerPuzzleGameUpdated -= Current.Refresh;
            }
            Current = this;
            AppGameController.OnGameControllerPuzzleGameUpdated += Refresh;
            Refresh();
        }

        void Refresh()
        {
            movesLeftShown = puzzleGame.movesLeft;
            scoreShown = puzzleGame.ScoreCalculator.Score;
        }
    }
}
