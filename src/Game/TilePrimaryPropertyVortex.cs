/*
 * A fixed piece that draws in ingredients of one recipe type and sends them on to the recipe.
 * A vortex with layers left is blocked: matches beside it take a layer off, and it takes
 * ingredients only once it is open. It never matches, falls, swaps or leaves the board.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    /// <summary>
    /// A vortex for recipeType; layers above 0 keep it blocked.
    /// </summary>
    public class TilePrimaryPropertyVortex : ITilePrimaryProperty
    {
        public GameObject gameObject;
        public Recipe.RecipeType recipeType;
        /// <summary>
        /// Counted down by one for each adjacent match and never below 0.
        /// WinConditionRecipe.UpdateBlockedState marks a recipe blocked while a vortex of its type
        /// has layers above 0.
        /// </summary>
        public int layers;
        /// <summary>
        /// Set from the parent tile in SetupGameObject, so it is unset until then.
        /// </summary>
        public TileSlot slot;
        /// <summary>
        /// A RecipeIngredientNoMatch, created on the first read and reused after that.
        /// </summary>
        private IRecipeIngredient _recipeIngredient;

        public TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.Vortex;
        }

        public IRecipeIngredient RecipeIngredient
        {
            get
            {
                if (_recipeIngredient == null)
                {
                    _recipeIngredient = new RecipeIngredientNoMatch();
                }
                return _recipeIngredient;
            }
        }

        /// <summary>
        /// Both conditions must hold. For example, with layers 2 every ingredient is refused; after
        /// two adjacent matches layers is 0, and an ingredient whose VortexRecipeType equals
        /// recipeType is taken.
        /// </summary>
        public bool AcceptsIngredient(IRecipeIngredient ingredient)
        {
            return layers <= 0 && ingredient.VortexRecipeType == recipeType;
        }

        public void SetupWithMessage(ProtobufMessage msg)
        {
        }

        /// <summary>
        /// Records the tile's slot, then builds the view with the prefab from vortexColoredTiles
        /// indexed by the recipe type's value. The previous property's view is destroyed once that
        /// prefab has loaded.
        /// </summary>
        public void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
        {
            this.DestroyGameObject();
            slot = parent.slot;
            gameObject = new GameObject("Vortex");
            gameObject.transform.SetParent(parent.tileBehaviour.transform, false);

            string prefabName = GameContext.constants.TilePrefabs.vortexColoredTiles.data[(int)recipeType];
            PrefabLoader.InstantiateOnObject(gameObject, prefabName, delegate(GameObject loadedObject)
            {
                if (previousPrimaryProperty != null)
                {
                    previousPrimaryProperty.DestroyGameObject();
                }
            });
        }

        /// <summary>
        /// Unlike a normal piece, removing the view never raises a score, whatever the flags.
        /// </summary>
        public void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false)
        {
            if (gameObject == null)
            {
                return;
            }
            GameObject.Destroy(gameObject);
            gameObject = null;
        }

        public bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
        {
            return false;
        }

        /// <summary>
        /// When no layers are left, an adjacent match changes nothing.
        /// </summary>
        public void UpdateWithAdjacentMatch(Tile removedTile, float delay)
        {
            if (layers > 0)
            {
                layers--;
            }
        }

        public bool CanBeRemoved()
        {
            return false;
        }

        public bool CanFall()
        {
            return false;
        }

        public bool CanBeSwapped()
        {
            return false;
        }

        public bool CanMatchWith(Tile t)
        {
            return false;
        }

        public bool AffectedByBoost(BonusType bonusType)
        {
            return false;
        }

        public bool AffectedBySpecialTileType(SpecialTileType specialTileType)
        {
            return false;
        }

        /// <summary>
        /// True only while layers remain, so adjacent matches reach the vortex only while it is
        /// blocked; the slot argument is not read.
        /// </summary>
        public bool AffectedByAdjacentMatch(TileSlot slot = null)
        {
            return layers > 0;
        }

        public void StartFall()
        {
        }

        public void EndFall()
        {
        }

        /// <summary>
        /// Priority 0 means a spreadable cannot grow into the vortex's slot.
        /// </summary>
        public int AffectedBySpreadableWithPriority()
        {
            return 0;
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must test for null.
        /// </summary>
        public List<Tile.TileType> TypesForQuestCounts()
        {
            return null;
        }
    }
}
