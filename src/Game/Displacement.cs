/*
 * Marks the root between a tile view and its piece, so the piece can be offset without moving
 * the tile.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class Displacement : MonoBehaviour
    {
    }
}
