/*
 * Clears every slot of its column.
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class SpecialTileColumnBlaster : SpecialTile
    {
        public override SpecialTileType Type
        {
            get { return SpecialTileType.ColumnBlaster; }
        }

        public override List<TileSlot> AffectedSlots(AppPuzzleBoard board, TileSlot origin, Tile.Color color)
        {
            // Row flag false and column flag true: every slot whose column equals the origin's,
            // the origin included, in board.AllSlots order. The colour is ignored.
            return Line(board, origin, false, true);
        }
    }
}
