/*
 * Debug actions that skip ahead in play: unlocking every level through an API request followed by
 * the loading scene, forcing a level win or loss through the game controller, and additively
 * loading the environment selection scene.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Levels;

namespace Belsavel.Game
{
    public class AppDebugActions : DebugActions
    {
        public void UnlockLevels() {
            Singleton<StormAPI>.Instance.PerformRequest<UnlockAllLevelsMessage>(this);
            Singleton<SceneLoader>.Instance.ShowLoadingScene();
        }

        public void WinButtonPressed(bool bypassEndGameBonus) {
            Singleton<Belsavel.Game.AppGameController>.Instance.CompleteGoal(bypassEndGameBonus);
        }

        public void LoseButtonPressed()
        {
            Singleton<Belsavel.Game.AppGameController>.Instance.UseAllMoves();
        }

        public void ChageEnvironmentButtonPressed() {
            Application.LoadLevelAdditive("SelectEnvironment");
        }
    }
}
