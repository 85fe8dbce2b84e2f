/*
 * A world-map boat that takes the player to another world. On Start it hides itself when its
 * target world id exceeds the number of worlds. Otherwise it picks an animated boat mesh by
 * direction, biome and whether the target is unlocked, then plays it. Taps move the map only to
 * worlds that are unlocked and exist, and the picture methods let the player's picture be parked
 * on the boat or taken from it through FBMapIcons.
 */
using System;
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Puzzle;
using Belsavel.UI;

namespace Belsavel.Game
{
  public class MapTransitionNode : MonoBehaviour
  {
    private const float LEADERBOARD_MY_Y_OFFSET = 120.0f;
    private bool _loadingMyPicturePrefab;
    private FBMapIcons _mapIcons;
    private bool _shouldSetupPictures;
    private WorldMapController _mapController;

    [SerializeField]
    private int _worldIdToTransitionTo;

    [SerializeField]
    private S8Mesh _mesh;

    void Start()
    {
      _mapIcons = new FBMapIcons(0, gameObject, 0.0f, LEADERBOARD_MY_Y_OFFSET);
      _mapController = gameObject.GetComponentInParent<WorldMapController>();

      if(_worldIdToTransitionTo <= Worlds.Instance.NumberOfWorlds()) {
        gameObject.SetActive(true);

        // Example: from current world 3, an unlocked target 2 gives direction "left", biomeType 2
        // and the path "world_map/boat2_leftarrow.pbin". A target of 4 from world 3 gives "right"
        // and biomeType 3, which selects a generic "world_map/boat_generic_right" path ending in
        // "arrow" or "noarrow".
        string direction = _worldIdToTransitionTo <= _mapController.CurrentWorldId ? "left" : "right";
        int biomeType = Math.Min(_worldIdToTransitionTo, _mapController.CurrentWorldId);
        string arrowSuffix = Worlds.Instance.IsWorldUnLocked(_worldIdToTransitionTo) == false ? "noarrow" : "arrow";

        if(_mesh == null) {
          return;
        }

        if(biomeType <= 2) {
          _mesh.pbinPath = string.Format("world_map/boat{0}_{1}{2}.pbin", biomeType, direction, arrowSuffix);
        } else {
          _mesh.pbinPath = string.Format("world_map/boat_generic_{0}{1}.pbin", direction, arrowSuffix);
        }

        _mesh.ResetAndPlay();
      } else {
        gameObject.SetActive(false);
      }
    }

    public void MapTransitionPressed()
    {
      if(Worlds.Instance.IsWorldUnLocked(_worldIdToTransitionTo) == false) {
        return;
      }

      if(_worldIdToTransitionTo > Worlds.Instance.NumberOfWorlds()) {
        return;
      }

      _mapController.OnNextWorldNodeTapped(_worldIdToTransitionTo);
    }

    public GameObject RemoveMyPicture()
    {
      return _mapIcons.DetachMyPicture();
    }

    public void AttachMyPicture(GameObject picture, float duration)
    {
      if(picture == null) {
        return;
      }

      _mapIcons.AttachMyPicture(picture, duration);
    }

    public void SetupMyPicture()
    {
      if(_mapIcons != null) {
        _mapIcons.SetupPictures(true);
      }
    }

    public void FinishFlyingPicture()
    {
      _mapIcons.FinishFlyingPicture();
    }

  }
}
