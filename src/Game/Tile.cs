/*
 * One piece on the board: its colour, its primary property (special, morph, deadweight...) and the
 * view object the property builds its visuals under. A match beside the tile leaves the match's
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

        /// <summary>
        /// A plain coloured piece fulfils the recipe type equal to its colour.
        /// </summary>
        class RecipeIngredientColor : IRecipeIngredient
        {
            public Color color;

            public Recipe.RecipeType VortexRecipeType
            {
                get { return (Recipe.RecipeType)color; }
            }

            public bool FulfillsRecipe(Recipe.RecipeType recipeType)
            {
                return color != Color.None && (int)recipeType == (int)color;
            }

            public string FlyingIngredientImage
            {
                get { return null; }
            }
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
            GameObject view = new GameObject("Tile");
            tileBehaviour = view.AddComponent<TileBehaviour>();
            tileBehaviour.tile = this;
        }

        public IRecipeIngredient RecipeIngredient
        {
            get
            {
                if (PrimaryProperty != null)
                {
                    return PrimaryProperty.RecipeIngredient;
                }
                return new RecipeIngredientColor() { color = TileColor };
            }
        }

        public bool CanFall()
        {
            return PrimaryProperty == null || PrimaryProperty.CanFall();
        }

        public bool CanBeSwapped()
        {
            return PrimaryProperty == null || PrimaryProperty.CanBeSwapped();
        }

        /// <summary>
        /// A property decides for its own tile; two plain tiles match when they share a colour.
        /// </summary>
        public bool CanMatchWith(Tile other)
        {
            if (PrimaryProperty == null && other.PrimaryProperty == null)
            {
                return TileColor != Color.None && TileColor == other.TileColor;
            }
            if (PrimaryProperty != null && !PrimaryProperty.CanMatchWith(other))
            {
                return false;
            }
            if (other.PrimaryProperty != null && !other.PrimaryProperty.CanMatchWith(this))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the property's visuals and the tile's own view object.
        /// </summary>
        public void Destroy(bool shouldScore, bool isBlastRemoval)
        {
            if (PrimaryProperty != null)
            {
                PrimaryProperty.DestroyGameObject(shouldScore, false, isBlastRemoval);
            }
            else if (shouldScore)
            {
                ScoreCalculator.TriggerScoreUpdatedForType(isBlastRemoval ? ScoreCalculator.ScoreType.BlastRemoval : ScoreCalculator.ScoreType.NormalRemoval);
            }
            GameObject.Destroy(tileBehaviour.gameObject);
        }
    }
}
