/*
 * Drives one world-map level node. Present loads a prefab chosen by the level's goal type under
 * the parent node. Once the prefab loads, the controller configures the LevelNodeView, subscribes
 * to progress, profile login/logout and game-context events, and creates the FBMapIcons that show
 * the player's and friends' pictures. The view calls back for level data, progress and stars, and
 * reports its destruction through OnViewDestroy, which drops the listeners. Picture requests that
 * arrive before the prefab has loaded are remembered and applied in the load callback.
 */
using System.Collections.Generic;
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Levels;
using Belsavel.Puzzle;
using Belsavel.Game.UI;

public class LevelNodePlaceholderIndex : MonoBehaviour
{
    public int levelId;
}

namespace Belsavel.Game
{
  public class LevelNodeController
  {
    private const float LEADERBOARD_MY_X_OFFSET = 3.0f;
    private const float LEADERBOARD_MY_Y_OFFSET = 153.0f;
    /// <summary>
    /// Maps a level's goal type to its node prefab; the Sequential entry is also used when the
    /// level has no data.
    /// </summary>
    private static Dictionary<LevelType, string> _LEVEL_PREFAB_NAMES
      = new Dictionary<LevelType, string> {
        { LevelType.Sequential, "WorldMapLevelNodeRecipe" },
        { LevelType.Mining,     "WorldMapLevelNodeDigging" },
        { LevelType.FlyingGopher, "WorldMapLevelNodeMonkey" },
        { LevelType.Sleepy, "WorldMapLevelNodeSleepy" },
        { LevelType.Wave, "WorldMapLevelNodeWaves" }
      };

    private int _levelId;
    private GameObject _parentNode;
    private WorldMapController _worldMapController;
    private FBMapIcons _mapIcons;
    private bool _shouldSetupPictures;
    private bool _shouldForceShowMyPicture;
    private int _displayedStars = -1;
    private LevelNodeView _nodeView;

    public LevelNodeController(int levelId, GameObject parentNode, WorldMapController worldMapController) {
      _levelId = levelId;
      _parentNode = parentNode;
      _worldMapController = worldMapController;
    }

    public AppLevelDataMessage LevelDataMessage
    {
      get {
        return AppLevelDataDictionary.Instance[_levelId];
      }
    }

    public LevelProgressMessage LevelProgressMessage
    {
      get {
        // Returns null when the level has no progress entry, and LevelNodeView treats that as
        // locked.
        ILevelProgressMessage message = PuzzleLevelProgressDictionary.Instance.LevelProgressForLevel(_levelId);
        if (message == null) {
          return null;
        }
        return message.LevelProgress;
      }
    }

    public static void Present(LevelNodeController controller)
    {
      controller.ShowView();
    }

    private void ShowView()
    {
      PrefabLoader.InstantiateOnObject(_parentNode, GetPrefabName(), delegate(GameObject loadedObject) {
        _nodeView = loadedObject.GetComponent<LevelNodeView>();
        _nodeView.Configure(this);
        // Listeners attach only after the view exists. OnViewDestroy, called from the view,
        // detaches them so the static events stop holding this controller.
        AddListeners();

        _mapIcons = new FBMapIcons(_levelId, _parentNode, LEADERBOARD_MY_X_OFFSET, LEADERBOARD_MY_Y_OFFSET);
        // Replays a SetupPictures request that arrived while the prefab was still loading, forcing
        // the player's own picture when any such request asked for it.
        if(_shouldSetupPictures) {
          _mapIcons.SetupPictures(_shouldForceShowMyPicture);
        }
      });
    }

    public void OnViewDestroy()
    {
      RemoveListeners();
      _nodeView = null;
    }

    private void AddListeners()
    {
      PuzzleLevelProgressDictionary.OnLevelProgressUpdated += LevelProgressUpdatedCallback;
      ProfileEvents.OnLoginFinished += FBLoginSuccess;
      ProfileEvents.OnLogoutFinished += FBLogoutSuccess;
      GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
    }

    private void RemoveListeners()
    {
      PuzzleLevelProgressDictionary.OnLevelProgressUpdated -= LevelProgressUpdatedCallback;
      ProfileEvents.OnLoginFinished -= FBLoginSuccess;
      ProfileEvents.OnLogoutFinished -= FBLogoutSuccess;
      GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
    }

    private void FBLoginSuccess(UserProfile profile, string message)
    {
      _mapIcons.SetupMyPicture();
    }

    private void FBLogoutSuccess(Provider provider)
    {
      _mapIcons.SetupMyPicture();
      _mapIcons.DestroyFriends();
    }

    private void LevelProgressUpdatedCallback(int levelId)
    {
    }

    private string GetPrefabName()
    {
      string prefabName = _LEVEL_PREFAB_NAMES[LevelType.Sequential];
      var appLevelData = LevelDataMessage;
      if (appLevelData != null)
      {
        _LEVEL_PREFAB_NAMES.TryGetValue(appLevelData.appLevel.goal.levelType, out prefabName);
      }
      return prefabName;
    }

    public void LoadStars(Image[] stars)
    {
      if (stars == null) {
        return;
      }

      // A level with no progress counts as zero stars.
      int newNumberOfStars = LevelProgressMessage == null ? 0 : LevelProgressMessage.stars;

      if (newNumberOfStars != _displayedStars) {
        for (int index = 0; index < stars.Length; index++) {
          if (stars[index] != null) {
            // Only one image is enabled: the one at index stars-1. With 3 images and 2 stars,
            // index 1 is on and indexes 0 and 2 are off; with 0 stars no index matches, so all are
            // off.
            stars[index].enabled = index == (newNumberOfStars - 1);
          }
        }
      }
    }

    public void OpenLevelSelection()
    {
      if(_worldMapController != null) {
        _worldMapController.OnLevelNodeTapped(_levelId);
      }
    }

    /// <summary>
    /// Until ShowView's callback creates _mapIcons, this call only sets a flag that the callback
    /// acts on.
    /// </summary>
    public void SetupPictures(bool forceShowMyPicture)
    {
      if(_mapIcons != null) {
        _mapIcons.SetupPictures(forceShowMyPicture);
      } else {
        _shouldSetupPictures = true;
        _shouldForceShowMyPicture |= forceShowMyPicture;
      }
    }

    public GameObject DetachMyPicture()
    {
        return _mapIcons.DetachMyPicture();
    }

    public void AttachMyPicture(GameObject picture, float duration)
    {
      _mapIcons.AttachMyPicture(picture, duration);
    }

    public void FinishFlyingPicture()
    {
      if(_mapIcons != null) {
        _mapIcons.FinishFlyingPicture();
      }
    }

    private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
    {
      // A leaderboard update reloads the friends' pictures on the map.
      if(updatedKeys.ContainsKey("Leaderboard")) {
        _mapIcons.LoadFriends();
      }

      // Only an active, enabled view is reconfigured, which recomputes its level number, lock
      // state and stars.
      if(updatedKeys.ContainsKey("UserInfo") && _nodeView != null && _nodeView.isActiveAndEnabled) {
        _nodeView.Configure(this);
      }
    }

    public void RefreshView()
    {
      if(_nodeView != null) {
        _nodeView.Configure(this);
      }
    }

    public void SetInteractable(bool interactable)
    {
      if(_nodeView != null) {
        _nodeView.SetInteractable(interactable);
      }
    }

    public void SetLocked(bool locked)
    {
      if (_nodeView != null) {
        _nodeView.SetLocked(locked);
      }
    }
  }
}
