/*
 * Reads and changes the current state of an Animator's base layer by state name.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public static class StateMachineUtils
    {
        public static bool IsCurrentState(Animator animator, string stateName)
        {
            return animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
        }

        public static void TransitionToState(Animator animator, string stateName)
        {
            animator.Play(stateName);
        }
    }
}
