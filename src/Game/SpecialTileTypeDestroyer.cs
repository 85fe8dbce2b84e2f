/*
 * Clears every piece of the colour it was swapped with, and itself.
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class SpecialTileTypeDestroyer : SpecialTile
    {
        public override SpecialTileType Type
        {
            get { return SpecialTileType.TypeDestroyer; }
        }

        public override List<TileSlot> AffectedSlots(AppPuzzleBoard board, TileSlot origin, Tile.Color color)
        {
            List<TileSlot> slots = new List<TileSlot>();
            // The origin is added first whatever its tile's colour, so the destroyer clears its
            // own slot.
            slots.Add(origin);
            foreach (TileSlot slot in board.AllSlots())
            {
                // Skipping the origin keeps it from being listed twice. Checking HasTile first
                // keeps TileObject from being read on an empty slot.
                if (slot != origin && slot.HasTile() && slot.TileObject.TileColor == color)
                {
                    slots.Add(slot);
                }
            }
            return slots;
        }
    }
}
