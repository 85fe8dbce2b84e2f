/*
 * Moves the application between its scenes; TransitionToGame loads the puzzle scene for a level.
 * OnApplicationDidEnterMap tells the map's views that the map is shown again. RotationAvailable
 * says whether the device lets the game turn with it.
 */
using System;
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
            Application.LoadLevel(GameSceneName);
        }

        public bool RotationAvailable
        {
            get { return DeviceUtils.LandscapeOrientationEnabled() && DeviceUtils.PortraitOrientationEnabled(); }
        }
    }
}
