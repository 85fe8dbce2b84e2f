/*
 * Keeps a level's recipes and decides which open recipe a removed ingredient goes to.
 */
using System.Collections.Generic;

namespace Belsavel.Game
{
    public class RecipeManager
    {
        /// <summary>
        /// An ingredient taken from a slot on its way to a recipe.
        /// </summary>
        public class CollectedTile
        {
            public Recipe recipe;
            public TileSlot tileSlot;
            public IRecipeIngredient recipeIngredient;
            public bool emittedFromVortex;
        }

        public List<Recipe> recipes = new List<Recipe>();

        /// <summary>
        /// The first open recipe among the given ones that the ingredient fulfils, or null.
        /// </summary>
        public static Recipe RecipeForIngredient(List<Recipe> candidates, IRecipeIngredient ingredient)
        {
            foreach (Recipe recipe in candidates)
            {
                if (recipe.NeedsMore() && ingredient.FulfillsRecipe(recipe.type))
                {
                    return recipe;
                }
            }
            return null;
        }
    }
}
