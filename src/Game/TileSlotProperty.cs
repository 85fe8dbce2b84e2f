/*
 * A property of a board slot, such as a drop target or a wall.
 */
namespace Belsavel.Game
{
    /// <summary>
    /// Holds only its type; it has no view and no message.
    /// </summary>
    public class TileSlotProperty : ITileProperty
    {
        public TileSlotPropertyType type;
        private IRecipeIngredient _recipeIngredient;

        public TileSlotProperty(TileSlotPropertyType type)
        {
            this.type = type;
        }

        /// <summary>
        /// A RecipeIngredientNoMatch, created on the first read and reused;
        /// WinConditionRecipe.Collect passes it on when this slot property is removed.
        /// </summary>
        public IRecipeIngredient RecipeIngredient
        {
            get
            {
                if (_recipeIngredient == null)
                {
                    _recipeIngredient = new RecipeIngredientNoMatch();
                }
                return _recipeIngredient;
            }
        }

        /// <summary>
        /// Has nothing to destroy and never scores.
        /// </summary>
        public void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false)
        {
        }
    }
}
