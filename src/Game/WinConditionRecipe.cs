/*
 * The goal of a recipe level: each recipe asks for an amount of one ingredient. A removed tile
 * fulfilling an open recipe flies to it (through a vortex for that ingredient when the board has
 * one) and counts when it lands. The goal is reached when every recipe is complete.
 */
using System.Collections;
using System.Collections.Generic;
using Belsavel.Levels;

namespace Belsavel.Game
{
    public class WinConditionRecipe
    {
        public RecipeManager recipeManager = new RecipeManager();
        /// <summary>
        /// Recipes still open, shown to the player; UpdateVisibleRecipes refreshes it.
        /// </summary>
        public List<Recipe> visibleRecipes = new List<Recipe>();

        public WinConditionRecipe(AppLevelDataMessage.GoalMessage goal)
        {
            foreach (AppLevelDataMessage.RecipeMessage recipeMessage in goal.recipes)
            {
                recipeManager.recipes.Add(new Recipe() { type = recipeMessage.type, amount = recipeMessage.amount });
            }
            visibleRecipes.AddRange(recipeManager.recipes);
        }

        public void UpdateVisibleRecipes(AppPuzzleBoard board)
        {
            visibleRecipes.RemoveAll(recipe => recipe.IsComplete());
        }

        /// <summary>
        /// The recipes' fly targets are made before play starts.
        /// </summary>
        public IEnumerator WaitForInitialization(AppGameController controller)
        {
            foreach (Recipe recipe in recipeManager.recipes)
            {
                recipe.FlyTarget();
            }
            yield return null;
        }

        public void UpdateProgressWithTileRemoval(TileSlot slot, AppGameController controller, AppBoardController boardController, MatchedTiles match, ITilePrimaryProperty primaryProperty)
        {
            IRecipeIngredient ingredient = primaryProperty != null ? primaryProperty.RecipeIngredient : slot.TileObject.RecipeIngredient;
            Collect(ingredient, slot, controller, false);
        }

        public void UpdateProgressWithSlotPropertyRemoval(TileSlot slot, AppGameController controller, AppBoardController boardController, TileSlotProperty property)
        {
            Collect(property.RecipeIngredient, slot, controller, false);
        }

        /// <summary>
        /// Counts the queued removals in the order they arrived and empties the queue.
        /// </summary>
        public void ProcessPendingTileRemovals(List<PendingRemoval> pendingRemovals, AppGameController controller)
        {
            pendingRemovals.Sort((a, b) => a.index.CompareTo(b.index));
            foreach (PendingRemoval pendingRemoval in pendingRemovals)
            {
                Collect(pendingRemoval.recipeIngredient, pendingRemoval.slot, controller, false);
            }
            pendingRemovals.Clear();
        }

        /// <summary>
        /// Sends the ingredient on its way: to the nearest vortex that takes it, or, coming from
        /// a vortex or without one, to the first open recipe it fulfils.
        /// </summary>
        public void Collect(IRecipeIngredient ingredient, TileSlot slot, AppGameController controller, bool emittedFromVortex)
        {
            Recipe recipe = RecipeManager.RecipeForIngredient(recipeManager.recipes, ingredient);
            if (recipe == null)
            {
                return;
            }
            if (!emittedFromVortex)
            {
                TilePrimaryPropertyVortex vortex = controller.NearestVortexForRecipeIngredient(slot.gameObject, ingredient);
                if (vortex != null)
                {
                    controller.AddFlyingVortexAmount(vortex, ingredient, slot, 0);
                    return;
                }
            }
            recipe.inFlight++;
            RecipeManager.CollectedTile collectedTile = new RecipeManager.CollectedTile()
            {
                recipe = recipe,
                tileSlot = slot,
                recipeIngredient = ingredient,
                emittedFromVortex = emittedFromVortex
            };
            controller.AddFlyingRecipeAmount(this, collectedTile, 0);
        }

        /// <summary>
        /// One ingredient has reached the recipe.
        /// </summary>
        public void UpdateForRecipe(Recipe recipe)
        {
            if (recipe.inFlight > 0)
            {
                recipe.inFlight--;
            }
            recipe.collected++;
        }

        public bool ReachedGoal()
        {
            return recipeManager.recipes.TrueForAll(recipe => recipe.IsComplete());
        }

        public void CompleteGoal()
        {
            foreach (Recipe recipe in recipeManager.recipes)
            {
                recipe.collected = recipe.amount;
            }
        }

        public bool HasTilesFlyingToRecipe()
        {
            return recipeManager.recipes.Exists(recipe => recipe.inFlight > 0);
        }

        /// <summary>
        /// True when the match alone holds enough ingredients to finish some open recipe.
        /// </summary>
        public bool CanProgressBeCompleteWithMatch(MatchedTiles match)
        {
            foreach (Recipe recipe in recipeManager.recipes)
            {
                int count = 0;
                foreach (TileSlot slot in match.slots)
                {
                    if (slot.HasTile() && slot.TileObject.RecipeIngredient.FulfillsRecipe(recipe.type))
                    {
                        count++;
                    }
                }
                if (count > 0 && recipe.collected + recipe.inFlight + count >= recipe.amount && !recipe.IsComplete())
                {
                    return true;
                }
            }
            return false;
        }

        public List<Recipe> FirstNRecipesThatCanBeCleared(Recipe.RecipeState state, int n)
        {
            List<Recipe> recipes = recipeManager.recipes.FindAll(recipe => recipe.state == state && !recipe.IsComplete());
            return recipes.GetRange(0, System.Math.Min(n, recipes.Count));
        }

        public void ClearRecipeStateForVisibleRecipesOfTypeRecipes(Recipe.RecipeState recipeState, Recipe.RecipeType recipeType, AppPuzzleBoard board)
        {
            foreach (Recipe recipe in visibleRecipes)
            {
                if (recipe.type == recipeType && recipe.state == recipeState)
                {
                    recipe.state = Recipe.RecipeState.RecipeStateNone;
                }
            }
        }

        public void ClearRecipeStateForAllVisibleRecipes(Recipe.RecipeState recipeState, AppPuzzleBoard board)
        {
            foreach (Recipe recipe in visibleRecipes)
            {
                if (recipe.state == recipeState)
                {
                    recipe.state = Recipe.RecipeState.RecipeStateNone;
                }
            }
        }

        /// <summary>
        /// A recipe is blocked while a breakable vortex for its type still holds layers.
        /// </summary>
        public void UpdateBlockedState(List<TilePrimaryPropertyVortex> breakableVortices)
        {
            foreach (Recipe recipe in recipeManager.recipes)
            {
                bool blocked = breakableVortices.Exists(vortex => vortex.recipeType == recipe.type && vortex.layers > 0);
                recipe.state = blocked ? Recipe.RecipeState.RecipeStateBlocked : Recipe.RecipeState.RecipeStateNone;
            }
        }
    }
}
