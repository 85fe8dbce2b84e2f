/*
 * Clears every slot of its row.
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class SpecialTileRowBlaster : SpecialTile
    {
        public override SpecialTileType Type
        {
            get { return SpecialTileType.RowBlaster; }
        }

        public override List<TileSlot> AffectedSlots(AppPuzzleBoard board, TileSlot origin, Tile.Color color)
        {
            // Column flag false: only slots on the origin's row, the origin included, in
            // board.AllSlots order. The colour argument is ignored.
            return Line(board, origin, true, false);
        }
    }
}
