/*
 * Ingredient of a piece that fulfils no recipe.
 */
namespace Belsavel.Game
{
    public class RecipeIngredientNoMatch : IRecipeIngredient
    {
        public Recipe.RecipeType VortexRecipeType
        {
            get { return Recipe.RecipeType.RecipeTypeNone; }
        }

        /// <summary>
        /// Always false, so RecipeManager.RecipeForIngredient returns null for this ingredient
        /// whatever recipes are open.
        /// </summary>
        public bool FulfillsRecipe(Recipe.RecipeType recipeType)
        {
            return false;
        }

        public string FlyingIngredientImage
        {
            // No recipe takes this ingredient, so no image flies.
            get { return null; }
        }
    }
}
