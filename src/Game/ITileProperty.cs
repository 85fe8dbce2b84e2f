/*
 * A property of a tile or slot that owns visuals and can be an ingredient of a recipe.
 */
namespace Belsavel.Game
{
    public interface ITileProperty
    {
        IRecipeIngredient RecipeIngredient { get; }
        void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false);
    }
}
