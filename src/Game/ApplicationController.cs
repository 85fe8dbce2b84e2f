/*
 * Moves the application between the map and the puzzle scene. TransitionToGame loads the puzzle
 * scene over the map the first time (later it is shown again) and, once it is loaded, sets up
 * the stored level from the levels the game context holds and starts it. TransitionToMap hides
 * the level again; OnApplicationDidEnterMap then tells the map's views that the map is shown
 * again. RotationAvailable says whether the device lets the game turn with it.
 */
using System;
using System.Collections;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class ApplicationController : Singleton<ApplicationController>
    {
        public const string GameSceneName = "Game";
        public static event Action OnApplicationDidEnterMap = () => { };
        public int levelId;
        public int worldId;

        public void TransitionToGame(int levelId, int worldId)
        {
            this.levelId = levelId;
            this.worldId = worldId;
            if (!AppGameController.IsInstantiated())
            {
                Application.LoadLevelAdditive(GameSceneName);
            }
            StartCoroutine(StartLevel());
        }

        IEnumerator StartLevel()
        {
            // The engine finishes loading a scene at the end of the frame.
            yield return null;
            AppGameController game = AppGameController.Instance;
            if (!game.gameObject.activeSelf)
            {
                game.SetActive(true);
            }
            game.JumpToEntryState();
            game.SetupForLevel(AppLevelDataDictionary.Instance[levelId]);
            game.StartCoroutine(game.LoadingCompleted(0f));
        }

        public void TransitionToMap()
        {
            AppGameController.Instance.SetActive(false);
            OnApplicationDidEnterMap();
        }

        public bool RotationAvailable
        {
            get { return DeviceUtils.LandscapeOrientationEnabled() && DeviceUtils.PortraitOrientationEnabled(); }
        }
    }
}
