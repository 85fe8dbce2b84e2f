/*
 * The grid of a puzzle level: TileSlots under the SlotFactory object, row 0 at the top, built
 * from the level data with its tiles and slot properties; empty cells get random plain colours
 * that make no match. It finds the runs of three or more matching tiles in rows and columns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Game
{
    /// <summary>
    /// Build must run before the other members give useful results: until then the grid is 0 by 0,
    /// SlotAt returns null, and AllSlots and FindMatches yield nothing.
    /// </summary>
    public class AppPuzzleBoard : MonoBehaviour
    {
        public GameObject SlotFactory;
        /// <summary>
        /// Build copies width, height and colors from the level; SlotAt checks bounds against width
        /// and height, not against the dimensions of _slots, so these fields must keep matching the
        /// grid.
        /// </summary>
        public int width;
        public int height;
        public int colors;
        /// <summary>
        /// Indexed [row, column].
        /// </summary>
        TileSlot[,] _slots = new TileSlot[0, 0];
        /// <summary>
        /// Created in Build from the level's seed; the refill tiles, the fill colours and the boost
        /// slots all draw from it, so a given seed and call order give the same board.
        /// </summary>
        System.Random _random;

        public void Build(AppLevelDataMessage levelData)
        {
            AppLevelDataMessage.AppLevelMessage level = levelData.appLevel;
            // Unity's Destroy takes effect later in the frame, so the old slots stay in the scene
            // briefly beside the new ones.
            if (SlotFactory != null)
            {
                GameObject.Destroy(SlotFactory);
            }
            SlotFactory = new GameObject("SlotFactory");
            SlotFactory.transform.SetParent(transform, false);
            width = level.width;
            height = level.height;
            colors = level.colors;
            _random = new System.Random(level.seed);
            _slots = new TileSlot[height, width];
            for (int row = 0; row < height; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    GameObject slotObject = new GameObject(string.Format("Slot {0},{1}", row, column));
                    slotObject.transform.SetParent(SlotFactory.transform, false);
                    // x follows the column and y is the negated row, one unit per cell, so row 0
                    // is at the top; slot 2,3 sits at (3, -2, 0).
                    slotObject.transform.localPosition = new Vector3(column, -row, 0);
                    TileSlot slot = slotObject.AddComponent<TileSlot>();
                    slot.row = row;
                    slot.column = column;
                    _slots[row, column] = slot;
                }
            }
            // Slot properties are set before tiles are placed; a row or column outside the grid
            // throws IndexOutOfRangeException, and a repeated type at one cell overwrites the
            // earlier entry.
            foreach (AppLevelDataMessage.SlotPropertyMessage property in level.slotProperties)
            {
                _slots[property.row, property.column].properties[property.type] = new TileSlotProperty(property.type);
            }
            foreach (AppLevelDataMessage.TileMessage tileMessage in level.tiles)
            {
                PlaceNewTile(_slots[tileMessage.row, tileMessage.column], NewTile(tileMessage));
            }
            // AllSlots goes row by row, left to right, so when a slot is filled, the slots to its
            // left and above it already hold tiles, which FillWithoutMatch depends on.
            foreach (TileSlot slot in AllSlots())
            {
                if (!slot.HasTile())
                {
                    FillWithoutMatch(slot);
                }
            }
        }

        public IEnumerable<TileSlot> AllSlots()
        {
            foreach (TileSlot slot in _slots)
            {
                yield return slot;
            }
        }

        public TileSlot SlotAt(int row, int column)
        {
            // Returning null off the board, rather than throwing, lets Neighbours and SameColor
            // treat edge cells without their own bounds checks.
            if (row < 0 || column < 0 || row >= height || column >= width)
            {
                return null;
            }
            return _slots[row, column];
        }

        public List<TileSlot> Neighbours(TileSlot slot)
        {
            List<TileSlot> neighbours = new List<TileSlot>();
            // Order is up, down, left, right; a corner yields two slots, an edge three, an inner
            // slot four.
            foreach (TileSlot neighbour in new TileSlot[] { SlotAt(slot.row - 1, slot.column), SlotAt(slot.row + 1, slot.column), SlotAt(slot.row, slot.column - 1), SlotAt(slot.row, slot.column + 1) })
            {
                if (neighbour != null)
                {
                    neighbours.Add(neighbour);
                }
            }
            return neighbours;
        }

        /// <summary>
        /// Builds the tile a level places, with its property set up from the message fields.
        /// </summary>
        public static Tile NewTile(AppLevelDataMessage.TileMessage tileMessage)
        {
            ITilePrimaryProperty property;
            Tile.Color color = Tile.Color.None;
            switch (tileMessage.propertyType)
            {
            case TilePrimaryPropertyType.Special:
                property = new TilePrimaryPropertySpecial();
                property.SetupWithMessage(new TilePrimaryPropertySpecialMessage() { tileColor = tileMessage.color, specialType = tileMessage.specialType });
                // A type destroyer gets the tile colour None; other specials keep the message
                // colour.
                color = tileMessage.specialType == SpecialTileType.TypeDestroyer ? Tile.Color.None : tileMessage.color;
                break;
            // Every case except Special and the default leaves the tile colour None.
            case TilePrimaryPropertyType.Morph:
                property = new TilePrimaryPropertyMorph();
                property.SetupWithMessage(new TilePrimaryPropertyMorphMessage() { color = tileMessage.color });
                break;
            case TilePrimaryPropertyType.Breakable:
                property = new TilePrimaryPropertyBreakable();
                break;
            case TilePrimaryPropertyType.BreakableMining:
                property = new TilePrimaryPropertyBreakableMining();
                break;
            case TilePrimaryPropertyType.SuperBreakableMining:
                property = new TilePrimaryPropertySuperBreakableMining();
                break;
            case TilePrimaryPropertyType.SuperBreakableMiningRecipe:
                property = new TilePrimaryPropertySuperBreakableMiningRecipe();
                break;
            case TilePrimaryPropertyType.Gopher:
                property = new TilePrimaryPropertyGopher();
                break;
            case TilePrimaryPropertyType.Deadweight:
                property = new TilePrimaryPropertyDeadweight();
                break;
            case TilePrimaryPropertyType.FallingObstacle:
                property = new TilePrimaryPropertyFallingObstacle();
                break;
            case TilePrimaryPropertyType.Spreadable:
                property = new TilePrimaryPropertySpreadable();
                break;
            case TilePrimaryPropertyType.Vortex:
                // For a vortex, count sets its layers; for breakables it goes to the breakable
                // message below.
                property = new TilePrimaryPropertyVortex() { recipeType = tileMessage.vortexRecipeType, layers = tileMessage.count };
                break;
            default:
                property = new TilePrimaryPropertyNormal(tileMessage.color);
                color = tileMessage.color;
                break;
            }
            // The type test also matches any class deriving from TilePrimaryPropertyBreakable, so
            // such properties receive count too.
            if (property is TilePrimaryPropertyBreakable)
            {
                property.SetupWithMessage(new TilePrimaryPropertyBreakableMessage() { count = tileMessage.count });
            }
            return new Tile(color, property);
        }

        /// <summary>
        /// Puts the tile into the slot and lets its property build its visuals there.
        /// </summary>
        public void PlaceNewTile(TileSlot slot, Tile tile)
        {
            slot.SetTile(tile);
            tile.PrimaryProperty.SetupGameObject(tile, null);
        }

        public Tile RandomTile()
        {
            // Next excludes its upper bound, so colors 5 gives colours 1 to 5; with colors 1 or 0
            // the result is always colour 1, and a negative value throws.
            Tile.Color color = (Tile.Color)_random.Next(1, colors + 1);
            return new Tile(color, new TilePrimaryPropertyNormal(color));
        }

        /// <summary>
        /// A random plain tile whose colour differs from the two tiles left of it or above it
        /// when those share a colour, so the filled board starts without a match.
        /// </summary>
        void FillWithoutMatch(TileSlot slot)
        {
            // A colour is left out if the two slots to the left both hold it or the two above both
            // do; with 4 colours, red, red to the left and blue, blue above, the choice is between
            // the other two.
            List<Tile.Color> allowed = new List<Tile.Color>();
            for (int c = 1; c <= colors; c++)
            {
                Tile.Color color = (Tile.Color)c;
                if (!SameColor(SlotAt(slot.row, slot.column - 1), SlotAt(slot.row, slot.column - 2), color)
                    && !SameColor(SlotAt(slot.row - 1, slot.column), SlotAt(slot.row - 2, slot.column), color))
                {
                    allowed.Add(color);
                }
            }
            // If no colour is allowed, for example with colors 0, Next(0) returns 0 and allowed[0]
            // throws ArgumentOutOfRangeException.
            Tile.Color chosen = allowed[_random.Next(allowed.Count)];
            PlaceNewTile(slot, new Tile(chosen, new TilePrimaryPropertyNormal(chosen)));
        }

        static bool SameColor(TileSlot a, TileSlot b, Tile.Color color)
        {
            // A slot off the board or without a tile never blocks a colour.
            return a != null && b != null && a.HasTile() && b.HasTile() && a.TileObject.TileColor == color && b.TileObject.TileColor == color;
        }

        /// <summary>
        /// Runs of three or more neighbouring tiles that match pairwise along a row or a column;
        /// runs sharing a tile (an L or a T) form one match.
        /// </summary>
        public List<MatchedTiles> FindMatches()
        {
            // Each row is scanned and then each column, so a tile in both a row run and a column
            // run appears in two runs until they are joined below.
            List<List<TileSlot>> runs = new List<List<TileSlot>>();
            for (int row = 0; row < height; row++)
            {
                // The lambda captures the loop variable, but CollectRuns calls it at once, before
                // row changes.
                CollectRuns(runs, column => SlotAt(row, column), width);
            }
            for (int column = 0; column < width; column++)
            {
                CollectRuns(runs, row => SlotAt(row, column), height);
            }
            List<MatchedTiles> matches = new List<MatchedTiles>();
            foreach (List<TileSlot> run in runs)
            {
                // A run joins the first match that shares any slot with it; a row run at (2,1) to
                // (2,3) and a column run at (0,2) to (2,2) share (2,2) and become one five-slot
                // match.
                MatchedTiles joined = matches.Find(match => match.slots.Exists(slot => run.Contains(slot)));
                if (joined == null)
                {
                    joined = new MatchedTiles();
                    matches.Add(joined);
                }
                foreach (TileSlot slot in run)
                {
                    if (!joined.slots.Contains(slot))
                    {
                        joined.slots.Add(slot);
                    }
                    // While the match colour is still None, each slot's colour is copied in, so it
                    // settles on the first tile colour that is not None.
                    if (joined.color == Tile.Color.None)
                    {
                        joined.color = slot.TileObject.TileColor;
                    }
                }
            }
            return matches;
        }

        static void CollectRuns(List<List<TileSlot>> runs, System.Func<int, TileSlot> slotAt, int length)
        {
            List<TileSlot> run = new List<TileSlot>();
            // The extra step at i == length uses a null slot, which closes the last run so that a
            // run reaching the edge is kept.
            for (int i = 0; i <= length; i++)
            {
                TileSlot slot = i < length ? slotAt(i) : null;
                // Only neighbouring tiles are compared with CanMatchWith; a tile that does not
                // continue the run starts a new run of one, and an empty slot leaves the run
                // empty. For red, red, red, blue, the three reds are saved when blue arrives.
                bool continues = slot != null && slot.HasTile() && run.Count > 0 && run[run.Count - 1].TileObject.CanMatchWith(slot.TileObject);
                if (!continues)
                {
                    if (run.Count >= 3)
                    {
                        runs.Add(run);
                    }
                    run = new List<TileSlot>();
                }
                if (slot != null && slot.HasTile())
                {
                    run.Add(slot);
                }
            }
        }

        public bool HasMatchAt(TileSlot slot)
        {
            // Each call scans the whole board again through FindMatches.
            return FindMatches().Exists(match => match.slots.Contains(slot));
        }

        /// <summary>
        /// A slot for a pre-game boost: a random plain tile's slot not reserved yet.
        /// </summary>
        public TileSlot SlotForPreGameBoost(BonusType bonusType, int itemId, List<TileSlot> reservedSlots)
        {
            // Candidates are tiles whose property is TilePrimaryPropertyNormal or derives from it,
            // minus reservedSlots, so repeated calls that pass earlier picks in reservedSlots do
            // not choose the same slot again.
            List<TileSlot> candidates = new List<TileSlot>();
            foreach (TileSlot slot in AllSlots())
            {
                if (slot.HasTile() && slot.TileObject.PrimaryProperty is TilePrimaryPropertyNormal && !reservedSlots.Contains(slot))
                {
                    candidates.Add(slot);
                }
            }
            // With no candidate, Next(0) returns 0 and candidates[0] throws
            // ArgumentOutOfRangeException.
            return candidates[_random.Next(candidates.Count)];
        }
    }
}
