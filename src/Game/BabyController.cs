/*
 * The character shown for a recipe; ingredients fly to its view.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class BabyController
    {
        public GameObject babyView;
    }
}
