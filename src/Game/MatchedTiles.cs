/*
 * One match resolved on the board: the slots in it, its colour, and the special whose blast made
 * it (null for a colour match).
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class MatchedTiles
    {
        public List<TileSlot> slots = new List<TileSlot>();
        public Tile.Color color;
        public SpecialTile activatingSpecial;
    }
}
