/*
 * The drop target drinking the water that reached it; it plays for the flight time in place.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class BoardAnimationThirsty : BoardAnimationFlight
    {
        public TileSlotProperty dropTarget;

        public static IBoardAnimation MakeObject(Vector3 position, TileSlotProperty dropTarget)
        {
            BoardAnimationThirsty animation = new GameObject("Thirsty").AddComponent<BoardAnimationThirsty>();
            animation.dropTarget = dropTarget;
            animation.StartFlight(position, position, 0);
            return animation;
        }
    }
}
