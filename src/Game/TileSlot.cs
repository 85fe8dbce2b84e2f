/*
 * One cell of the board grid: its row and column, the tile it holds and its slot properties.
 * Row 0 is the top; tiles fall towards higher rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Game
{
    public class TileSlot : MonoBehaviour
    {
        public int row;
        public int column;
        public Tile TileObject;
        public Dictionary<TileSlotPropertyType, TileSlotProperty> properties = new Dictionary<TileSlotPropertyType, TileSlotProperty>();

        public bool HasTile()
        {
            return TileObject != null;
        }

        /// <summary>
        /// Places the tile here and moves its view onto the slot.
        /// </summary>
        public void SetTile(Tile tile)
        {
            TileObject = tile;
            if (tile != null)
            {
                tile.slot = this;
                tile.tileBehaviour.transform.SetParent(transform, false);
            }
        }

        /// <summary>
        /// A wall stands between two neighbours when the left or upper one has a wall on the
        /// shared edge.
        /// </summary>
        public static bool HasWallBetweenAdjacentSlots(TileSlot a, TileSlot b)
        {
            TileSlot first = (a.row < b.row || a.column < b.column) ? a : b;
            TileSlot second = first == a ? b : a;
            if (first.row == second.row)
            {
                return first.properties.ContainsKey(TileSlotPropertyType.WallRight);
            }
            return first.properties.ContainsKey(TileSlotPropertyType.WallBottom);
        }

        /// <summary>
        /// How much a spreadable wants to grow into this slot, as the tile's property tells; 0
        /// means it cannot be grown into.
        /// </summary>
        public int AffectedBySpreadableWithPriority()
        {
            return TileObject.PrimaryProperty.AffectedBySpreadableWithPriority();
        }
    }
}
