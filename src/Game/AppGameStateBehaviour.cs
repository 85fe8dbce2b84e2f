/*
 * Base of the level Animator's state behaviours; AppGameController hands itself to each of them
 * when it is enabled.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class AppGameStateBehaviour : StateMachineBehaviour
    {
        public AppGameController gameController;
    }
}
