/*
 * The tutorial the player is in, if any.
 */
using Belsavel.Core;

namespace Belsavel.Tutorials
{
    public class TutorialManager : Singleton<TutorialManager>
    {
        public string currentTutorial;

        public bool IsUserInTutorial()
        {
            return !string.IsNullOrEmpty(currentTutorial);
        }

        public void DebugSkipCurrentTutorial()
        {
            currentTutorial = null;
        }
    }
}
