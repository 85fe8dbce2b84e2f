/*
 * Defines a falling water obstacle that drops with the board but ignores boosts, special tiles,
 * special swaps and adjacent matches, and never matches colours. Its only recipe role comes from
 * the nested ingredient, which answers only to the thirsty recipe type. For quest counts it
 * reports itself as the falling obstacle tile type. Its visuals follow the same load-and-replace
 * pattern as the other properties, but DestroyGameObject here neither scores nor plays a sound.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class TilePrimaryPropertyFallingObstacle : ITilePrimaryProperty
    {
        /// <summary>
        /// Ties this obstacle to a single recipe type: VortexRecipeType and FulfillsRecipe both use
        /// RecipeTypeThirstyRecipe, so FulfillsRecipe returns false for any other type.
        /// </summary>
        class RecipeIngredientFallingObstacle : IRecipeIngredient
        {
            public Recipe.RecipeType VortexRecipeType
            {
                get
                {
                    return Recipe.RecipeType.RecipeTypeThirstyRecipe;
                }
            }

            public bool FulfillsRecipe(Recipe.RecipeType recipeType)
            {
                return recipeType == Recipe.RecipeType.RecipeTypeThirstyRecipe;
            }

            /// <summary>
            /// This ingredient gives no flying image.
            /// </summary>
            public string FlyingIngredientImage
            {
                get
                {
                    return null;
                }
            }
        }

        public GameObject gameObject;
        private int _currentValue;
        private MeshRenderer _renderer;
        private List<ParticleDescriptor> _removalParticles;
        private IRecipeIngredient _recipeIngredient;

        public TilePrimaryPropertyFallingObstacle()
        {
        }

        /// <summary>
        /// Looks up the first MeshRenderer among the loaded children on first use. While no object
        /// exists or no renderer is found, it returns null and tries again on the next read.
        /// </summary>
        private MeshRenderer Renderer
        {
            get
            {
                if(_renderer == null && gameObject != null)
                {
                    _renderer = gameObject.GetComponentInChildren<MeshRenderer>();
                }
                return _renderer;
            }
        }

        public string LandingSFXName
        {
            get
            {
                return "sfx_board_obstacle_water_fall.wav";
            }
        }

        public static string IngredientImage(Tile.Color tileColor)
        {
            return null;
        }

        public TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.FallingObstacle;
        }

        public List<ParticleDescriptor> RemovalParticles
        {
            get
            {
                return null;
            }
        }

        string _DamageParticleName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Created once and cached, so every caller sees the same thirsty-recipe ingredient.
        /// </summary>
        public IRecipeIngredient RecipeIngredient
        {
            get
            {
                if (_recipeIngredient == null)
                {
                    _recipeIngredient = new RecipeIngredientFallingObstacle();
                }

                return _recipeIngredient;
            }
        }

        public void SetupWithMessage(Core.Protobuf.ProtobufMessage msg)
        {
            // doesn't need a message
        }

        /// <summary>
        /// Replaces any object this property owns with a new empty root under the tile view, then
        /// loads into it the prefab listed for FallingObstacle.
        /// </summary>
        public void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
        {
            this.DestroyGameObject();
            gameObject = new GameObject();
            gameObject.transform.SetParent(parent.tileBehaviour.transform, false);

            string prefabName = GameContext.constants.TilePrefabs.propertyTiles.data[(int)TilePrimaryPropertyType.FallingObstacle];

            Core.PrefabLoader.InstantiateOnObject(gameObject, prefabName, delegate(GameObject loadedObject)
            {
                // The old visuals are removed inside the load callback, so the tile is not left
                // empty while the new prefab loads.
                if (previousPrimaryProperty != null)
                {
                    previousPrimaryProperty.DestroyGameObject();
                }
            });
        }

        /// <summary>
        /// The scoring flags are accepted but ignored: only the object is destroyed, and a call
        /// with no object returns at once.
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

        public Core.Protobuf.ProtobufMessage MessageCopy()
        {
            return null;
        }

        public bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
        {
            return true;
        }

        public void UpdateWithAdjacentMatch(Tile removedTile, float delay)
        {
        }

        public bool CanBeRemoved()
        {
            return true;
        }

        public bool CanFall()
        {
            return true;
        }

        public bool CanBeSwapped()
        {
            return true;
        }

        public bool CanMatchWith(Tile t)
        {
            return false;
        }

        /// <summary>
        /// Boosts, special tile types and special swaps all pass over this obstacle, and so do
        /// reshuffles and adjacent matches below.
        /// </summary>
        public bool AffectedByBoost(BonusType bonusType)
        {
            return false;
        }

        public bool AffectedBySpecialTileType(SpecialTileType specialTileType)
        {
            return false;
        }

        public bool AffectedBySpecialSwapType(SpecialSwapType specialSwapType)
        {
            return false;
        }

        public bool Reshufflable()
        {
            return false;
        }

        public bool AffectedByAdjacentMatch(TileSlot slot=null)
        {
            return false;
        }

        public bool AffectUnderlyingSlotOnMatch()
        {
            return true;
        }

        public bool FulfillsRecipeByLayer()
        {
            return false;
        }

        public int NumberOfLayers()
        {
            return 1;
        }

        public bool PreventsScroll()
        {
            return false;
        }

        public void StartFall()
        {
        }

        public void EndFall()
        {
        }

        public int AffectedBySpreadableWithPriority()
        {
            return 0;
        }

        /// <summary>
        /// Builds a new list on each call holding only the falling obstacle type, so callers may
        /// change it freely.
        /// </summary>
        public List<Tile.TileType> TypesForQuestCounts()
        {
            List<Tile.TileType> list = new List<Tile.TileType>();
            list.Add(Tile.TileType.TileTypeFallingObstacle);
            return list;
        }

        public void TileActivationDidChange(bool active)
        {
        }
    }
}
