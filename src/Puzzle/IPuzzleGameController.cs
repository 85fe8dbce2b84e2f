/*
 * The controller that drives one puzzle level; AppGameController is the game's implementation.
 */
namespace Belsavel.Puzzle
{
    public interface IPuzzleGameController
    {
    }
}
