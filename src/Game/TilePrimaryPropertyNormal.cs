/*
 * A plain coloured piece: it matches tiles of its colour, falls, swaps, is removed by any match
 * or blast, and fulfils the recipe type equal to its colour.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    /// <summary>
    /// Holds a colour and the view made for it; the colour picks the prefab, the recipe ingredient
    /// and the quest type, each by the colour's numeric value.
    /// </summary>
    public class TilePrimaryPropertyNormal : ITilePrimaryProperty
    {
        /// <summary>
        /// Maps the colour to a recipe type by its numeric value: a colour whose enum value is 2
        /// fulfils recipe type 2 and is drawn to a vortex of recipe type 2.
        /// </summary>
        class RecipeIngredientColor : IRecipeIngredient
        {
            public Tile.Color color;

            public Recipe.RecipeType VortexRecipeType
            {
                get { return (Recipe.RecipeType)color; }
            }

            public bool FulfillsRecipe(Recipe.RecipeType recipeType)
            {
                return (int)recipeType == (int)color;
            }

            /// <summary>
            /// Returns null, so this ingredient names no flying image of its own.
            /// </summary>
            public string FlyingIngredientImage
            {
                get { return null; }
            }
        }

        public Tile.Color color;
        public GameObject gameObject;
        /// <summary>
        /// Built once, on the first read of RecipeIngredient, from the colour at that moment, and
        /// reused after that.
        /// </summary>
        private IRecipeIngredient _recipeIngredient;

        public TilePrimaryPropertyNormal(Tile.Color color)
        {
            this.color = color;
        }

        public TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.Normal;
        }

        public IRecipeIngredient RecipeIngredient
        {
            get
            {
                if (_recipeIngredient == null)
                {
                    _recipeIngredient = new RecipeIngredientColor() { color = color };
                }
                return _recipeIngredient;
            }
        }

        /// <summary>
        /// Takes nothing from the message; the colour comes only from the constructor.
        /// </summary>
        public void SetupWithMessage(ProtobufMessage msg)
        {
        }

        /// <summary>
        /// Drops this property's own old view first. The previous property's view is destroyed only
        /// in the load callback, so the old piece stays visible until the new prefab has loaded.
        /// The prefab name is normalTiles.data indexed by the colour's value.
        /// </summary>
        public void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
        {
            this.DestroyGameObject();
            gameObject = new GameObject();
            gameObject.transform.SetParent(parent.tileBehaviour.transform, false);

            string prefabName = GameContext.constants.TilePrefabs.normalTiles.data[(int)color];
            PrefabLoader.InstantiateOnObject(gameObject, prefabName, delegate(GameObject loadedObject)
            {
                if (previousPrimaryProperty != null)
                {
                    previousPrimaryProperty.DestroyGameObject();
                }
            });
        }

        /// <summary>
        /// Returns at once when there is no view, so a second call raises no second score. A score
        /// is raised only when shouldScore is set, as a blast or a normal removal.
        /// </summary>
        public void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false)
        {
            if (gameObject == null)
            {
                return;
            }
            GameObject.Destroy(gameObject);
            gameObject = null;
            if (shouldScore)
            {
                ScoreCalculator.TriggerScoreUpdatedForType(isBlastRemoval ? ScoreCalculator.ScoreType.BlastRemoval : ScoreCalculator.ScoreType.NormalRemoval);
            }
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

        /// <summary>
        /// A piece coloured None never matches, not even another None tile: with color None this
        /// returns false whatever t.TileColor is.
        /// </summary>
        public bool CanMatchWith(Tile t)
        {
            return color != Tile.Color.None && t.TileColor == color;
        }

        public bool AffectedByBoost(BonusType bonusType)
        {
            return true;
        }

        public bool AffectedBySpecialTileType(SpecialTileType specialTileType)
        {
            return true;
        }

        /// <summary>
        /// Matches beside a normal piece leave it unchanged; compare the vortex, which loses a
        /// layer.
        /// </summary>
        public bool AffectedByAdjacentMatch(TileSlot slot = null)
        {
            return false;
        }

        public void StartFall()
        {
        }

        public void EndFall()
        {
        }

        /// <summary>
        /// Priority 1 lets a spreadable grow into a slot holding this piece; the vortex returns 0,
        /// which blocks it.
        /// </summary>
        public int AffectedBySpreadableWithPriority()
        {
            return 1;
        }

        /// <summary>
        /// Returns a new one-element list on each call, holding the colour cast to a tile type by
        /// its numeric value.
        /// </summary>
        public List<Tile.TileType> TypesForQuestCounts()
        {
            List<Tile.TileType> list = new List<Tile.TileType>();
            list.Add((Tile.TileType)color);
            return list;
        }
    }
}
