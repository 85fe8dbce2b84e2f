/*
 * The effect of a special piece when it is removed: the slots it clears around its own slot.
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public abstract class SpecialTile
    {
        public abstract SpecialTileType Type { get; }

        /// <summary>
        /// Slots cleared when this special goes off at origin. The colour is what a type destroyer
        /// clears; the other kinds ignore it.
        /// </summary>
        public abstract List<TileSlot> AffectedSlots(AppPuzzleBoard board, TileSlot origin, Tile.Color color);

        public virtual bool AffectedBySpecialTile(SpecialTileType specialTileType)
        {
            return true;
        }

        protected static List<TileSlot> Line(AppPuzzleBoard board, TileSlot origin, bool row, bool column)
        {
            List<TileSlot> slots = new List<TileSlot>();
            foreach (TileSlot slot in board.AllSlots())
            {
                if ((row && slot.row == origin.row) || (column && slot.column == origin.column))
                {
                    slots.Add(slot);
                }
            }
            return slots;
        }
    }
}
