/*
 * A flight to a recipe: on arrival the win condition counts the ingredient.
 */
namespace Belsavel.Game
{
    public class BoardAnimationRecipeTargetNormal : BoardAnimationRecipeTarget
    {
        public Recipe recipe;
        public WinConditionRecipe winCondition;

        public override void Arrived()
        {
            winCondition.UpdateForRecipe(recipe);
            AppGameController.TriggerPuzzleGameUpdated();
        }
    }
}
