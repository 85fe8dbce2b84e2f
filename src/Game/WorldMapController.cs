/*
 * The world map: the world it shows, and what the taps on its nodes do. A level node opens that
 * level; a boat moves the map to its world.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class WorldMapController : MonoBehaviour
    {
        public int CurrentWorldId = 1;

        public void OnLevelNodeTapped(int levelId)
        {
            Singleton<ApplicationController>.Instance.TransitionToGame(levelId, CurrentWorldId);
        }

        public void OnNextWorldNodeTapped(int worldId)
        {
            CurrentWorldId = worldId;
        }
    }
}
