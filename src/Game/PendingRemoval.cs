/*
 * A removal waiting to be counted by the win condition, numbered in the order it arrived.
 */
namespace Belsavel.Game
{
    public class PendingRemoval
    {
        public TileSlot slot;
        public IRecipeIngredient recipeIngredient;
        public MatchedTiles match;
        public int index;
    }
}
