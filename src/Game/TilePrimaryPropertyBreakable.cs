/*
 * A piece with layers: each hit (a special or boost on it, or a match beside it) takes one layer
 * off, and it can be removed once no layer is left. It never matches colours, falls or swaps.
 * Its material is named after the layers left.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    /// <summary>
    /// Most members are virtual, so a subclass can change the material name, damage particle,
    /// recipe ingredient, hit rules and fall behaviour while reusing the setup and layer counting
    /// here.
    /// </summary>
    public class TilePrimaryPropertyBreakable : ITilePrimaryProperty
    {
        /// <summary>
        /// Its count is the layers left; SetupWithMessage replaces this default with a message
        /// built from the level's.
        /// </summary>
        public TilePrimaryPropertyBreakableMessage message = new TilePrimaryPropertyBreakableMessage();
        /// <summary>
        /// Visual root under the tile's view. It is null before setup and after DestroyGameObject,
        /// and both UpdateMaterial and DestroyGameObject check for that.
        /// </summary>
        public GameObject gameObject;
        private IRecipeIngredient _recipeIngredient;

        public virtual TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.Breakable;
        }

        public virtual string MaterialNameForCount()
        {
            // A count of 3 gives breakable3_material, so each possible count needs a material of
            // that name.
            return string.Format("breakable{0}_material", message.count);
        }

        public virtual string DamageParticleName()
        {
            return "breakable_damage";
        }

        public virtual IRecipeIngredient RecipeIngredient
        {
            get
            {
                // Created on first read and returned on every later read.
                if (_recipeIngredient == null)
                {
                    _recipeIngredient = new RecipeIngredientNoMatch();
                }
                return _recipeIngredient;
            }
        }

        public void SetupWithMessage(ProtobufMessage msg)
        {
            // The cast throws if msg is not a breakable message.
            message = new TilePrimaryPropertyBreakableMessage((TilePrimaryPropertyBreakableMessage)msg);
        }

        public virtual void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
        {
            // Removes visuals from an earlier setup so the tile keeps only one root.
            this.DestroyGameObject();
            gameObject = new GameObject();
            gameObject.transform.SetParent(parent.tileBehaviour.transform, false);

            // The numeric property type indexes the constants' property-tile prefab table.
            string prefabName = GameContext.constants.TilePrefabs.propertyTiles.data[(int)PropertyType()];
            PrefabLoader.InstantiateOnObject(gameObject, prefabName, delegate(GameObject loadedObject)
            {
                UpdateMaterial();
                // The earlier property's visuals are removed only once the new prefab has loaded,
                // so they stay shown until then.
                if (previousPrimaryProperty != null)
                {
                    previousPrimaryProperty.DestroyGameObject();
                }
            });
        }

        void UpdateMaterial()
        {
            if (gameObject != null)
            {
                MaterialLoader.LoadMaterialOnObject(gameObject, MaterialNameForCount(), delegate(Material material) { });
            }
        }

        public void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false)
        {
            // A repeated call returns here, so the property-removal score fires at most once per
            // created root. isRecipe and isBlastRemoval are not read.
            if (gameObject == null)
            {
                return;
            }
            GameObject.Destroy(gameObject);
            gameObject = null;
            if (shouldScore)
            {
                ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.PropertyRemoval);
            }
        }

        /// <summary>
        /// Takes one layer off; for example a count of 2 drops to 1 and the piece stays.
        /// </summary>
        public virtual bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
        {
            // Count stops at zero. With 1 left, a hit makes it 0 and CanBeRemoved turns true;
            // later hits change nothing yet still return true.
            if (message.count > 0)
            {
                message.count--;
                UpdateMaterial();
            }
            return true;
        }

        public void UpdateWithAdjacentMatch(Tile removedTile, float delay)
        {
            // A match beside the piece costs a layer like one on it. No match is passed, which
            // this class's UpdateWithMatch does not read.
            UpdateWithMatch(removedTile, null, delay);
        }

        public virtual bool CanBeRemoved()
        {
            // A count that starts at zero or below makes the piece removable at once.
            return message.count <= 0;
        }

        public virtual bool CanFall()
        {
            return false;
        }

        public virtual bool CanBeSwapped()
        {
            return false;
        }

        public bool CanMatchWith(Tile t)
        {
            return false;
        }

        public virtual bool AffectedByBoost(BonusType bonusType)
        {
            return true;
        }

        public bool AffectedBySpecialTileType(SpecialTileType specialTileType)
        {
            return true;
        }

        public virtual bool AffectedByAdjacentMatch(TileSlot slot = null)
        {
            return true;
        }

        public virtual bool PreventsScroll()
        {
            return true;
        }

        public virtual void StartFall()
        {
        }

        public virtual void EndFall()
        {
        }

        public int AffectedBySpreadableWithPriority()
        {
            return 0;
        }

        public virtual List<Tile.TileType> TypesForQuestCounts()
        {
            return null;
        }

        public virtual void TileActivationDidChange(bool active)
        {
        }
    }
}
