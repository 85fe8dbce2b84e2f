/*
 * The boosts the player chose before a level, placed on the board when it is set up, and the
 * boost waiting for the player to touch the slot it goes to.
 */
using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class BoostController : Singleton<BoostController>
    {
        public List<IBoost> selectedPreGameBoosts = new List<IBoost>();
        public IBoost boostAwaitingTouch;

        public List<IBoost> GetSelectedPreGameBoosts()
        {
            return selectedPreGameBoosts;
        }

        public bool WaitingForTouchSelection(AppPuzzleBoard board)
        {
            return boostAwaitingTouch != null;
        }
    }
}
