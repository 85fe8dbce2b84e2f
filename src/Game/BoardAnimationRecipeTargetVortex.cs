/*
 * A flight to a vortex: on arrival the vortex sends the ingredient on to its recipe.
 */
namespace Belsavel.Game
{
    public class BoardAnimationRecipeTargetVortex : BoardAnimationRecipeTarget
    {
        public TilePrimaryPropertyVortex vortex;
        public IRecipeIngredient recipeIngredient;

        public override void Arrived()
        {
            AppGameController controller = AppGameController.Instance;
            controller.PuzzleGame.WinCondition.Collect(recipeIngredient, vortex.slot, controller, true);
        }
    }
}
