/*
 * The view object of a Tile on the board; tile properties parent their visuals under it.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class TileBehaviour : MonoBehaviour
    {
        public Tile tile;
    }
}
