/*
 * An ingredient's image flying from the board to a recipe or a vortex; its target counts it on
 * arrival.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class BoardAnimationRecipe : BoardAnimationFlight
    {
        public BoardAnimationRecipeTarget target;
        public string texturePath;

        public static IBoardAnimation MakeObject(BoardAnimationRecipeTarget target, string texturePath, Vector3 startPosition, Vector3 endPosition, float delay)
        {
            BoardAnimationRecipe animation = new GameObject("Flying " + texturePath).AddComponent<BoardAnimationRecipe>();
            animation.target = target;
            animation.texturePath = texturePath;
            animation.StartFlight(startPosition, endPosition, delay);
            return animation;
        }

        protected override void Arrived()
        {
            target.Arrived();
        }
    }
}
