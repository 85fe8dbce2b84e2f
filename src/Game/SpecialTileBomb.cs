/*
 * Clears the three by three square around its slot.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class SpecialTileBomb : SpecialTile
    {
        public override SpecialTileType Type
        {
            get { return SpecialTileType.Bomb; }
        }

        /// <summary>
        /// The colour argument is ignored.
        /// </summary>
        public override List<TileSlot> AffectedSlots(AppPuzzleBoard board, TileSlot origin, Tile.Color color)
        {
            List<TileSlot> slots = new List<TileSlot>();
            foreach (TileSlot slot in board.AllSlots())
            {
                // A slot qualifies when both its row and its column differ from the origin's by at
                // most one. For origin row 4, column 2, rows 3 to 5 and columns 1 to 3 give at
                // most nine slots, the origin included.
                if (Math.Abs(slot.row - origin.row) <= 1 && Math.Abs(slot.column - origin.column) <= 1)
                {
                    slots.Add(slot);
                }
            }
            return slots;
        }
    }
}
