/*
 * Moves the application between its scenes; TransitionToGame loads the puzzle scene for a level.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class ApplicationController : Singleton<ApplicationController>
    {
        public const string GameSceneName = "Game";
        public int levelId;
        public int worldId;

        public void TransitionToGame(int levelId, int worldId)
        {
            this.levelId = levelId;
            this.worldId = worldId;
            Application.LoadLevel(GameSceneName);
        }
    }
}
