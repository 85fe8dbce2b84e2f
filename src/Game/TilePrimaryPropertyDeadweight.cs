/*
 * Defines a board piece that falls and swaps like a normal piece but never forms colour matches.
 * It therefore leaves the board only through boosts, special swaps, or special tile types other
 * than TypeDestroyer. The tile calls SetupGameObject to build its visuals under the tile view and
 * DestroyGameObject to tear them down, which can also score and plays the break sound. Particle
 * and recipe data are built lazily on first read and then reused. The remaining members are fixed
 * answers to the board's rule queries.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class TilePrimaryPropertyDeadweight : ITilePrimaryProperty
    {
        public GameObject gameObject;
        private List<ParticleDescriptor> _removalParticles;
        private IRecipeIngredient _recipeIngredient;

        public TilePrimaryPropertyDeadweight()
        {
        }

        public static string IngredientImage()
        {
            return "deadweight_texture.png";
        }

        public TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.Deadweight;
        }

        /// <summary>
        /// Built on the first read and then returned as the same list on every later read, so a
        /// caller that changes the list changes it for this piece.
        /// </summary>
        public List<ParticleDescriptor> RemovalParticles
        {
            get
            {
                if (_removalParticles == null)
                {
                    _removalParticles = new List<ParticleDescriptor>();
                    _removalParticles.Add(new ParticleDescriptor("deadweight_fragments"));
                }

                return _removalParticles;
            }
        }

        public string LandingSFXName
        {
            get
            {
                return "sfx_board_piece_fall.wav";
            }
        }

        /// <summary>
        /// Created on the first read and cached, so all later callers on this instance share the
        /// same no-match ingredient.
        /// </summary>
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

        public void SetupWithMessage(Core.Protobuf.ProtobufMessage msg)
        {
            // doesn't need a message
        }

        /// <summary>
        /// Clears any object this property already owns, then makes an empty root under the tile
        /// view and loads into it the prefab listed for Deadweight in the property prefab table.
        /// </summary>
        public void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
        {
            this.DestroyGameObject();
            gameObject = new GameObject();
            gameObject.transform.SetParent(parent.tileBehaviour.transform, false);

            string prefabName = GameContext.constants.TilePrefabs.propertyTiles.data[(int)TilePrimaryPropertyType.Deadweight];

            Core.PrefabLoader.InstantiateOnObject(gameObject, prefabName, delegate(GameObject loadedObject)
            {
                // The previous property's visuals are removed only inside the load callback, so
                // they stay on the tile until the new prefab has been placed.
                if (previousPrimaryProperty != null)
                {
                    previousPrimaryProperty.DestroyGameObject();
                }
            });
        }

        /// <summary>
        /// Returns at once with no sound and no score when there is no object, so a second call
        /// after destruction has no effect.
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
                if(isBlastRemoval)
                {
                    ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.PropertyRemoval);
                }
                ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.PropertyRemoval);
            }

            // The break sound plays for every destruction of a live object, whether or not it
            // scored.
            Singleton<Audio.AudioController>.Instance.PlaySFXNoOverlap("sfx_deadweight_break.wav", 10);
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

        /// <summary>
        /// Always false, so this piece never joins a colour match and has to be cleared by other
        /// effects.
        /// </summary>
        public bool CanMatchWith(Tile t)
        {
            return false;
        }

        public bool AffectedByBoost(BonusType bonusType)
        {
            return true;
        }

        public bool AffectedBySpecialTileType(SpecialTileType specialTileType)
        {
            // Every special tile type affects this piece except TypeDestroyer.
            if(specialTileType == SpecialTileType.TypeDestroyer) return false;
            return true;
        }

        public bool AffectedBySpecialSwapType(SpecialSwapType specialSwapType)
        {
            return true;
        }

        public bool Reshufflable()
        {
            return false;
        }

        /// <summary>
        /// Matches made beside this piece do not touch it.
        /// </summary>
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

        public List<Tile.TileType> TypesForQuestCounts()
        {
            return null;
        }

        public void TileActivationDidChange(bool active)
        {
        }
    }
}
