/*
 * One piece on the board: its colour, its primary property (plain colour, special, morph,
 * deadweight...) that holds its rules, and the view object the property builds its visuals under. A match beside the tile leaves the match's
 * colour in AdjacentMatchColor for a morph to take.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class Tile
    {
        /// <summary>
        /// Colours 1 to 6 share their numbers with the plain recipe types and tile types.
        /// </summary>
        public enum Color
        {
            None = 0,
            Red,
            Orange,
            Yellow,
            Green,
            Blue,
            Purple,
            Any
        }

        public enum TileType
        {
            None = 0,
            Red,
            Orange,
            Yellow,
            Green,
            Blue,
            Purple,
            TileTypeFallingObstacle = 100,
            TileTypeGopher,
            TileTypeSpreader
        }

        public TileBehaviour tileBehaviour;
        public Color TileColor;
        public Color AdjacentMatchColor;
        public ITilePrimaryProperty PrimaryProperty;
        public TileSlot slot;

        public Tile(Color color, ITilePrimaryProperty primaryProperty)
        {
            TileColor = color;
            PrimaryProperty = primaryProperty;
            tileBehaviour = new GameObject("Tile").AddComponent<TileBehaviour>();
            tileBehaviour.tile = this;
        }

        public IRecipeIngredient RecipeIngredient
        {
            get { return PrimaryProperty.RecipeIngredient; }
        }

        /// <summary>
        /// Either tile's property may accept the other: a morph coloured red matches a plain red
        /// tile, although the morph tile itself has no colour of its own.
        /// </summary>
        public bool CanMatchWith(Tile other)
        {
            return PrimaryProperty.CanMatchWith(other) || other.PrimaryProperty.CanMatchWith(this);
        }

        /// <summary>
        /// Removes the property's visuals and the tile's own view object.
        /// </summary>
        public void Destroy(bool shouldScore, bool isBlastRemoval)
        {
            PrimaryProperty.DestroyGameObject(shouldScore, false, isBlastRemoval);
            GameObject.Destroy(tileBehaviour.gameObject);
        }
    }
}
