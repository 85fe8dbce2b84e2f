/*
 * Physics part of a tile prefab; it is switched on and off with the tile's activation.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class TilePhysics : MonoBehaviour
    {
        public bool active;

        public void Initialize()
        {
            active = true;
        }

        public void ResetActivation(bool active)
        {
            this.active = active;
        }
    }
}
