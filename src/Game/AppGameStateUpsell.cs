/*
 * Out of moves: the player is offered extra moves. Buying them continues play
 * (AddMovesAndContinuePlaying); declining loses the level (LoseLevel).
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class AppGameStateUpsell : AppGameStateBehaviour
    {
        public const string stateName = "Upsell";

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            gameController.ShowFlavorTextPopup("EndGameTextOutOfMoves");
        }
    }
}
