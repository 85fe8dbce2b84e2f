/*
 * Defines a jelly piece that starts without a colour, takes the colour of a match made next to it,
 * and from then on matches tiles of that colour. A neighbouring match leaves its colour on the
 * tile as AdjacentMatchColor. UpdateWithAdjacentMatch applies that colour after a delay through a
 * coroutine, while UpdateWithMatch from a special applies it at once and cancels the wait. The
 * colour is kept in message, which the nested recipe ingredient also reads, and it drives the
 * animator trigger, removal particles and quest tile type. Visuals sit under a Displacement root
 * and go back to a pool on removal when one exists.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    public class TilePrimaryPropertyMorph : ITilePrimaryProperty
    {
        /// <summary>
        /// Gives the recipe view of the piece's current colour, read from the message object handed
        /// over when the ingredient is created.
        /// </summary>
        class RecipeIngredientMorph : IRecipeIngredient
        {
            const int FirstColorValue = 1;
            const int MorphRecipeOffset = (int)Recipe.RecipeType.RecipeTypeMorphAny;

            public TilePrimaryPropertyMorphMessage message;

            public Recipe.RecipeType VortexRecipeType
            {
                get
                {
                    // The offset is added back, so the result equals the colour value: colour 3
                    // gives offset 2 and recipe type 3.
                    var colorOffset = (int)message.color-FirstColorValue;
                    return (Recipe.RecipeType)(FirstColorValue + colorOffset);
                }
            }

            /// <summary>
            /// Accepts the any-morph recipe, a recipe whose value minus 47 equals the colour, or a
            /// recipe equal to the colour; for colour 2, that means recipe 49 or recipe 2.
            /// </summary>
            public bool FulfillsRecipe(Recipe.RecipeType recipeType)
            {
                int recipeVal = (int)recipeType;
                int tileVal = (int)message.color;

                if (recipeType == Recipe.RecipeType.RecipeTypeMorphAny) return true;
                if (recipeVal-MorphRecipeOffset == tileVal) return true;
                if (recipeVal == tileVal) return true;
                return false;
            }

            public string FlyingIngredientImage
            {
                get
                {
				// No colour or Any shows the clear image. Otherwise the colour is shifted by the
				// offset, so colour 2 looks up recipe type 49.
				if (message.color == Tile.Color.None || message.color == Tile.Color.Any) {
                        return "morph_clear_ui.png";
                    }

                    Recipe.RecipeType recipeType = (Recipe.RecipeType)(MorphRecipeOffset + (int)message.color);
                    return Recipe.IngredientImage(Recipe.RecipeState.RecipeStateNone, recipeType);
                }
            }
        }

        const string GAMEOBJECT_NAME = "Tile Primary Property Morph";

        /// <summary>
        /// Holds the current colour; None means the piece has not yet morphed.
        /// </summary>
        public TilePrimaryPropertyMorphMessage message;
        private GameObject gameObject;
        /// <summary>
        /// The loaded prefab instance, kept apart from the root so that it alone can go back to the
        /// pool.
        /// </summary>
        private GameObject _tileGameObject;
        private TilePhysics _physics;

        private string _fileName;

        private Animator _animator;
        private Animator Animator
        {
            get
            {
                if (_animator == null && gameObject != null)
                {
                    _animator = gameObject.GetComponentInChildren<Animator>();
                }
                return _animator;
            }
        }

        /// <summary>
        /// Non-null while a delayed morph is pending, which blocks a second one from starting.
        /// </summary>
        private Core.CoroutineHelper _matchCoroutineHelper;

        /// <summary>
        /// Set once a match started by a special reaches this piece, and from then on it makes
        /// CanBeRemoved return true.
        /// </summary>
        bool _removedBySpecial;
        private List<ParticleDescriptor> _removalParticles;
        private RecipeIngredientMorph _recipeIngredient;

        public TilePrimaryPropertyMorph()
        {
        }

        public TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.Morph;
        }

        public List<ParticleDescriptor> RemovalParticles
        {
            get
            {
                // Built on the first read using the colour at that moment, so colour 2 asks the
                // registry for PIECE_MATCH_2. The list is kept even if the colour later changes.
                if (_removalParticles == null)
                {
                    _removalParticles = new List<ParticleDescriptor>();
                    string removalAnimation = Core.AssetRegistry.Instance.GetAssetName("PIECE_MATCH_" + (int)message.color);
                    _removalParticles.Add(new ParticleDescriptor(removalAnimation));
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

        public IRecipeIngredient RecipeIngredient
        {
            get
            {
                // The ingredient keeps the message object that is current at its first read, so
                // colour changes written into that object show through it.
                if (_recipeIngredient == null)
                {
                    _recipeIngredient = new RecipeIngredientMorph();
                    _recipeIngredient.message = message;
                }

                return _recipeIngredient;
            }
        }

        public void SetupWithMessage(ProtobufMessage msg)
        {
            message = new TilePrimaryPropertyMorphMessage((TilePrimaryPropertyMorphMessage)msg);
        }

        public void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
        {
            this.DestroyGameObject();
            gameObject = new GameObject(GAMEOBJECT_NAME);

            // The hierarchy becomes tile view, then the Displacement root, then this property's
            // root, then the loaded prefab.
            GameObject animationRoot = new GameObject("Displacement");
            animationRoot.AddComponent<Displacement>();

            if (animationRoot && gameObject)
            {
                animationRoot.transform.SetParent(parent.tileBehaviour.transform, false);
                gameObject.transform.SetParent(animationRoot.transform, false);
            }

            // Kept in a field because DestroyGameObject uses the same name as the pool key.
            _fileName = GameContext.constants.TilePrefabs.propertyTiles.data[(int)TilePrimaryPropertyType.Morph];

            Core.PrefabLoader.InstantiateOnObject(gameObject, _fileName, delegate(GameObject loadedObject)
            {
                this._tileGameObject = loadedObject;

                if (previousPrimaryProperty != null)
                {
                    previousPrimaryProperty.DestroyGameObject();
                }

                // An already coloured piece fires its Morph trigger straight away, so colour 4
                // fires Morph4; an uncoloured piece keeps its default look.
                if (message.color != Tile.Color.None)
                {
                    this.Animator.SetTrigger("Morph" + (int)message.color);
                }

                // Physics setup waits for the prefab, because TilePhysics is searched for inside
                // the loaded object.
                this.InitializePhysics();
            }
            );
        }

        string FileNameForDescriptor(Tile.Color type)
        {
            return Core.GameContextModel<AppConstantsMessage, AppConstants>.Instance.TilePrefabs.propertyTiles.data[(int)TilePrimaryPropertyType.Morph];
        }

        public void DestroyGameObject(bool shouldScore = false, bool isRecipe = false, bool isBlastRemoval = false)
        {
            if (gameObject == null)
            {
                return;
            }

            // With a pool, the prefab instance is handed back under its file name for reuse;
            // without one, it is destroyed.
            if (Singleton<Core.ObjectPool>.Instance != null)
            {
                Singleton<Core.ObjectPool>.Instance.AddObject(_tileGameObject, _fileName, 50);
            }
            else
            {
                GameObject.Destroy(_tileGameObject);
            }

            _tileGameObject = null;
            _animator = null;

            // The Displacement root goes with this property's root under it.
            GameObject.Destroy(gameObject.transform.parent.gameObject);
            gameObject = null;
            
            // Blast removals and normal removals score under different score types.
            if(shouldScore)
            {
                if(isBlastRemoval)
                {
                    ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.BlastRemoval);
                }
                else
                {
                    ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.NormalRemoval);
                }
            }

            // Stops any pending delayed morph so it does not run after the visuals are gone; a later
            // adjacent match can start a new one.
            if (_matchCoroutineHelper != null)
            {
                _matchCoroutineHelper.Stop();
                _matchCoroutineHelper = null;
            }
        }

        public ProtobufMessage MessageCopy()
        {
            return new TilePrimaryPropertyMorphMessage(message);
        }

        /// <summary>
        /// Only a match started by a special affects this piece here. It becomes removable, and if
        /// a colour is pending on the tile, the delayed morph is dropped and the colour is applied
        /// now. Any other match returns false and leaves the piece unchanged.
        /// </summary>
        public bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
        {
            if (match != null && match.activatingSpecial != null)
            {
                _removedBySpecial = true;
                if (t.AdjacentMatchColor != Tile.Color.None)
                {
                    if (_matchCoroutineHelper != null)
                    {
                        _matchCoroutineHelper.Stop();
                        _matchCoroutineHelper = null;
                    }

                    UpdateWithAdjacentMatchInternal(t);
                }

                return true;
            }

            return false;
        }

        public void UpdateWithAdjacentMatch(Tile t, float delay)
        {
            if (message.color != Tile.Color.None) return; //Can only morph pieces that have been cleared by a match that morphs

            //If a Morph piece is in a slot where the player could have made a natural match and cleared it,
            //Then this delay allows the player a brief window to fumble around on their next turn.
            if (t.AdjacentMatchColor != Tile.Color.None && _matchCoroutineHelper == null)
            {
                // Only one delayed morph can be pending, because the helper must be null before a
                // new one starts.
                _matchCoroutineHelper = Core.CoroutineHelper.StartCoroutine(UpdateWithAdjacentMatchAfterDelay(t, delay));
            }
        }

        /// <summary>
        /// Waits the given delay, or one frame when the delay is zero or negative, before morphing.
        /// Clearing the helper afterwards lets a later adjacent match start a new wait.
        /// </summary>
        IEnumerator UpdateWithAdjacentMatchAfterDelay(Tile t, float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            else
            {
                yield return null;
            }

            UpdateWithAdjacentMatchInternal(t);

            _matchCoroutineHelper = null;
        }

        void UpdateWithAdjacentMatchInternal(Tile t)
        {
            // Taking the tile's pending colour and then resetting it stops the same match from
            // being applied twice.
            this.message.color = t.AdjacentMatchColor;
            t.AdjacentMatchColor = Tile.Color.None;
            this.Animator.SetTrigger("Morph" + (int)message.color);
            Singleton<Audio.AudioController>.Instance.PlaySFXNoOverlap("sfx_board_jello_morph.wav", 10);
        }

        /// <summary>
        /// The piece is removable after a special hit or once it has a colour; an uncoloured piece
        /// otherwise stays on the board.
        /// </summary>
        public bool CanBeRemoved()
        {
            if (_removedBySpecial)
            {
                return true;
            }

            if (message.color != Tile.Color.None)
            {
                return true;
            }

            return false;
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
        /// Example: a piece morphed to colour 2 matches only tiles whose TileColor is 2, and an
        /// uncoloured piece matches nothing.
        /// </summary>
        public bool CanMatchWith(Tile t)
        {
            if (message.color == Tile.Color.None)
            {
                return false;
            }

            if (message.color == t.TileColor)
            {
                return true;
            }

            return false;
        }

        public bool AffectedByBoost(BonusType bonusType)
        {
            return true;
        }

        public bool AffectedBySpecialTileType(SpecialTileType specialTileType)
        {
            return true;
        }

        public bool AffectedBySpecialSwapType(SpecialSwapType swapType)
        {
            return true;
        }

        public bool Reshufflable()
        {
            return true;
        }

        public bool AffectedByAdjacentMatch(TileSlot slot=null)
        {
            if (message.color != Tile.Color.None)
            {
                return false; // Morphing overrides a given color
            }

            return true; // Implements "if no color, take color of match"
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
        /// The colour value is cast straight to a tile type, so the count relies on the two enums
        /// sharing numbering.
        /// </summary>
        public List<Tile.TileType> TypesForQuestCounts()
        {
            List<Tile.TileType> list = new List<Tile.TileType>();
            list.Add((Tile.TileType)message.color);
            return list;
        }
        
        /// <summary>
        /// Forwarded to the prefab's physics only when InitializePhysics found a TilePhysics
        /// component.
        /// </summary>
        public void TileActivationDidChange(bool active)
        {
            if (_physics != null)
            {
                _physics.ResetActivation(active);
            }
        }
        
        /// <summary>
        /// Needs the loaded prefab, and is called from the load callback in SetupGameObject.
        /// </summary>
        public void InitializePhysics()
        {
             _physics = _tileGameObject.GetComponentInChildren<TilePhysics>();
             if(_physics != null)
             {
                 _physics.Initialize();
             }
        }
    }
}
