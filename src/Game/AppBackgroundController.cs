/*
 * The background behind the board, chosen by world and level type: it loads the background
 * prefab named after them under its own object.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Levels;

namespace Belsavel.Game
{
    public class AppBackgroundController : MonoBehaviour
    {
        public int worldId;
        public LevelType levelType;
        GameObject _background;

        public void SetupForRegion(int worldId, LevelType levelType)
        {
            this.worldId = worldId;
            this.levelType = levelType;
            if (_background != null)
            {
                GameObject.Destroy(_background);
            }
            _background = new GameObject("Background");
            _background.transform.SetParent(transform, false);
            PrefabLoader.InstantiateOnObject(_background, string.Format("background_{0}_{1}", worldId, levelType.ToString().ToLowerInvariant()), delegate(GameObject loadedObject) { });
        }
    }
}
