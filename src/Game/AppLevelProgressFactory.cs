/*
 * Lets the level-progress code create the app's own progress message type, returning a new
 * AppLevelProgressMessage on each call.
 */
using Belsavel.Levels;

namespace Belsavel.Game
{
    public class AppLevelProgressFactory : ILevelProgressFactory
    {
        public AppLevelProgressFactory()
        {
        }

        public ILevelProgressMessage MakeLevelProgress()
        {
          return new AppLevelProgressMessage();
        }
    }
}
