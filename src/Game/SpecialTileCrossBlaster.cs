/*
 * Clears its row and its column.
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class SpecialTileCrossBlaster : SpecialTile
    {
        public override SpecialTileType Type
        {
            get { return SpecialTileType.CrossBlaster; }
        }

        public override List<TileSlot> AffectedSlots(AppPuzzleBoard board, TileSlot origin, Tile.Color color)
        {
            // Both flags are set, so each slot sharing the origin's row or column is added once,
            // and the origin itself appears only once.
            return Line(board, origin, true, true);
        }
    }
}
