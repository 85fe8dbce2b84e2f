/*
 * An animation on or above the board, which moves itself each frame until it is finished.
 */
namespace Belsavel.Game
{
    public interface IBoardAnimation
    {
        bool IsFinished();
    }
}
