/*
 * What a removed tile or slot property gives towards recipes and which image flies to them.
 */
namespace Belsavel.Game
{
    public interface IRecipeIngredient
    {
        Recipe.RecipeType VortexRecipeType { get; }
        bool FulfillsRecipe(Recipe.RecipeType recipeType);
        string FlyingIngredientImage { get; }
    }
}
