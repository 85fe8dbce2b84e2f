/*
 * Loads the loading scene, from which the game starts again with fresh data.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Levels
{
    public class SceneLoader : Singleton<SceneLoader>
    {
        public string loadingScene = "LoadingScene";

        public void ShowLoadingScene()
        {
            Application.LoadLevel(loadingScene);
        }
    }
}
