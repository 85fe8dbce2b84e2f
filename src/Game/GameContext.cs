/*
 * Short access to the game context models the board pieces read.
 */
using Belsavel.Core;

namespace Belsavel.Game
{
    public static class GameContext
    {
        public static AppConstants constants
        {
            get { return GameContextModel<AppConstantsMessage, AppConstants>.Instance; }
        }
    }
}
