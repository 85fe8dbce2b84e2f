/*
 * Play is paused; SetPaused(false) leaves it.
 */
namespace Belsavel.Game
{
    public class AppGameStatePaused : AppGameStateBehaviour
    {
        public const string stateName = "Paused";
    }
}
