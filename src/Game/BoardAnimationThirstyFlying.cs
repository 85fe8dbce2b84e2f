/*
 * Water flying from a drop target to the thirsty recipe.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class BoardAnimationThirstyFlying : BoardAnimationFlight
    {
        public Recipe recipe;

        /// <summary>
        /// The end point is read once from flyTarget's position at creation, so the flight does not
        /// follow a target that moves later; it starts without delay and its arrival does nothing
        /// beyond the base flight.
        /// </summary>
        public static IBoardAnimation MakeObject(Recipe recipe, Vector3 startPosition, GameObject flyTarget)
        {
            BoardAnimationThirstyFlying animation = new GameObject("Thirsty flying").AddComponent<BoardAnimationThirstyFlying>();
            animation.recipe = recipe;
            animation.StartFlight(startPosition, flyTarget.transform.position, 0);
            return animation;
        }
    }
}
