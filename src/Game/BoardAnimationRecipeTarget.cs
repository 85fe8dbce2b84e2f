/*
 * Where a flying ingredient goes and what its arrival does.
 */
namespace Belsavel.Game
{
    public abstract class BoardAnimationRecipeTarget
    {
        public abstract void Arrived();
    }
}
