/*
 * One goal of a recipe level: an amount of an ingredient type to collect. Types 1 to 6 are the
 * plain colours; specials of each kind, morphs, water, popcorn and mining blocks have their own
 * ranges. Collected counts arrivals; inFlight counts ingredients on their way.
 */
using UnityEngine;

namespace Belsavel.Game
{
    public class Recipe
    {
        public enum RecipeType
        {
            RecipeTypeNone = 0,
            RecipeTypeSpecialTileMin = 7,
            RecipeTypeSpecialTile4ColumnAny = 14,
            RecipeTypeSpecialTile4SquareAny = 21,
            RecipeTypeSpecialTile5CrossAny = 28,
            RecipeTypeSpecialTile5Row = 35,
            RecipeTypeThirstyRecipe = 40,
            RecipeTypeSpreader = 41,
            RecipeTypeMiningRecipe = 42,
            RecipeTypeMorphAny = 47
        }

        public enum RecipeState
        {
            RecipeStateNone = 0,
            RecipeStateBlocked
        }

        public RecipeType type;
        public int amount;
        public int collected;
        public int inFlight;
        public RecipeState state;
        public BabyController babyController;
        public BabyController gopherBabyController;
        private GameObject _flyTarget;

        public bool IsComplete()
        {
            return collected >= amount;
        }

        /// <summary>
        /// Still open once the ingredients already flying have landed.
        /// </summary>
        public bool NeedsMore()
        {
            return collected + inFlight < amount;
        }

        public static string IngredientImage(RecipeState recipeState, RecipeType recipeType)
        {
            return string.Format(recipeState == RecipeState.RecipeStateBlocked ? "recipe_{0}_blocked.png" : "recipe_{0}.png", (int)recipeType);
        }

        public string IngredientImage()
        {
            return IngredientImage(state, type);
        }

        public GameObject FlyTarget()
        {
            if (_flyTarget == null)
            {
                _flyTarget = new GameObject("Recipe " + type);
            }
            return _flyTarget;
        }
    }
}
