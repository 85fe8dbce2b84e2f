/*
 * Drives one puzzle level in a Unity scene. Awake finds the camera, board, background and energy
 * manager by tag. SetupForLevel then prepares the board and game model, reserves slots for
 * pre-game boosts, charges energy, presents or refreshes the puzzle view and starts music. The
 * Animator's states (pre-game, playing, paused, upsell, lost) hold the level's phase, and its
 * state behaviours get a reference to this controller so they can call its query and action
 * methods. Most checks and goal updates forward to the AppPuzzleGame component and its
 * WinCondition, while pending removals, matched tiles and end-of-level move counts collect in the
 * board controller's levelState. Flying ingredient animations are stepped every frame, and a
 * finished level ends in UpdateUserAfterGame, which hands the gathered state to FinishLevel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Core.GameContext;
using Belsavel.Core.ChangeEvents;
using Belsavel.Puzzle;
using Belsavel.Audio;
using Belsavel.Energy;
using Belsavel.Events;
using System.Runtime.CompilerServices;
using Belsavel.Game.ChangeEvents;
using Belsavel.Levels;

namespace Belsavel.Game
{
    /// <summary>
    /// The static Trigger methods reach the board through the singleton Instance, so an instance
    /// must exist before any of them is called.
    /// </summary>
    public class AppGameController : Singleton<AppGameController>, IPuzzleGameController
    {
        public delegate void GameControllerPuzzleGameUpdated();
        /// <summary>
        /// Each event starts with an empty delegate, so raising it never throws a null reference
        /// when nobody has subscribed.
        /// </summary>
        public static event GameControllerPuzzleGameUpdated OnGameControllerPuzzleGameUpdated = delegate {};
        /// <summary>
        /// The board events all pass the current board, fetched as AppPuzzleBoard at the moment the
        /// event is raised.
        /// </summary>
        public static event Action<AppPuzzleBoard> OnBabiesNeedUpdating = delegate { };
        public static event Action<AppPuzzleBoard> OnBlockedBabiesNeedUpdating = delegate { };
        public static event Action<AppPuzzleBoard> OnBabiesNeedEncore = delegate { };
        public static event Action<AppPuzzleBoard> OnGopherReachedTop = delegate { };
        public static event Action<AppPuzzleBoard> OnGopherCompleted = delegate { };
        
        Animator _animator;
        AppBoardController _boardController;
        AppBackgroundController _backgroundController;
        /// <summary>
        /// Id of the level whose puzzle view was last presented. SetActive(false) resets it to 0,
        /// so the next SetupForLevel presents the view again even for the same level.
        /// </summary>
        int _currentLevelId;
        private PuzzleLevelProgressDictionary _levelProgress;
        private IEnergyManager _energyManager;
        Camera _mainCamera;
        private GameObject _boardRootObject;
        /// <summary>
        /// Set by CompleteGoal. While true, EndGameBonusDisabled returns true whatever the game
        /// says, until SetupForLevel clears it.
        /// </summary>
        private bool _bypassEndGameBonusForTesting;
        /// <summary>
        /// Keys are popup prefab names already shown this level. Only the presence of a key is
        /// checked; the value written is always true.
        /// </summary>
        private Dictionary<string, bool> _endGameTextShown = new Dictionary<string, bool>();
        public AppPuzzleGame PuzzleGame
        {
            get
            {
                return _game;
            }
        }
        
        /// <summary>
        /// Hidden from the inspector; Awake replaces it with the AppPuzzleGame found on the same
        /// GameObject.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        AppPuzzleGame _game;

        /// <summary>
        /// Flights owned by this controller, stepped in Update and dropped in OnDisable. Recipe
        /// flights emitted from a vortex go to levelState.boardAnimations instead.
        /// </summary>
        BoardAnimationList _flyingRecipeObjects = new BoardAnimationList();

        /// <summary>
        /// Public flags that SetupForLevel resets to false. flavorTextPlaying stays true from the
        /// moment a flavour popup is requested until 4 seconds after it is shown, and blocks any
        /// other popup in that time.
        /// </summary>
        public bool endGameBonusStarted;
        public bool flavorTextPlaying;

        /// <summary>
        /// Shows or hides the whole level presentation at once. Every reference except the camera
        /// is used without a null check, so Awake must have found all of them.
        /// </summary>
        public void SetActive(bool value)
        {   
            this.gameObject.SetActive(value);
            _backgroundController.gameObject.SetActive(value);
            _boardController.gameObject.SetActive(value);
            _boardRootObject.SetActive(value);
            _boardController.Board.SlotFactory.SetActive(value);
            _boardController.SetTilesEnabled(value);
            if(_mainCamera != null)
            {
                _mainCamera.enabled = value;
            }
            if(!value)
            {
                // Forgetting the level id makes the next SetupForLevel present the puzzle view
                // again.
                _currentLevelId = 0;
            }
            _animator.enabled = value;
        }
        
        void Awake()
        {
            // Each lookup needs an object with the tag to exist; otherwise the chained
            // GetComponent call fails and the later reference stays unset.
            _mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            _boardController = GameObject.FindGameObjectWithTag("BoardController").GetComponent<AppBoardController>();
            _backgroundController = GameObject.FindGameObjectWithTag("BoardBackground").GetComponent<AppBackgroundController>();
            _game = GetComponent<AppPuzzleGame>();
            _boardRootObject = GameObject.FindGameObjectWithTag("Board");
            _levelProgress = GameContextModel<IPuzzleUserInfoMessage, PuzzleLevelProgressDictionary>.Instance;
            _animator = GetComponent<Animator>();
            _energyManager = GameObject.FindWithTag("EnergyManager").GetComponent<IEnergyManager>();
        }
        
        void OnEnable() {
            // OnEnable runs after Awake on the first enable, so _animator is already set. Every
            // AppGameStateBehaviour gets this controller again on each re-enable.
            foreach(var behaviour in _animator.GetBehaviours<AppGameStateBehaviour>())
            {
                behaviour.gameController = this;
            }
        }
        void OnDisable()
        {
            // Drops the controller's in-flight animations when the level is disabled.
            _flyingRecipeObjects.Clear();
        }

        // Every frame
        void Update()
        {
            // The result of Animating is discarded here; BoardAnimating calls the same method and
            // returns its result. WinCondition is null-checked because frames can run before a
            // level is set up.
            _flyingRecipeObjects.Animating();
            if(_game.WinCondition != null)
            {
                _game.WinCondition.UpdateVisibleRecipes(_boardController.Board);
            }
        }

        /// <summary>
        /// Coroutine run after loading: it waits for the delay, refreshes the babies on the board,
        /// waits for the win condition to initialise, and only then moves the board into play.
        /// WinCondition is not null-checked, so SetupForLevel must have run first.
        /// </summary>
        public IEnumerator LoadingCompleted(float delay)
        {
            yield return new WaitForSeconds(delay);
            TriggerOnBabiesNeedUpdating();
            yield return StartCoroutine(_game.WinCondition.WaitForInitialization(this));
            _boardController.TransitionToGame();
        }

        public void SetupForLevel(ILevelDataMessage levelData)
        {
            // The board controller is set up first because _game.SetupForLevel reads the board it
            // produces.
            _boardController.SetupForLevel(levelData);
            _game.SetupForLevel(levelData, _boardController.Board);

            _endGameTextShown.Clear();
            flavorTextPlaying = false;

            AppPuzzleBoard board = _boardController.Board;
            
            List < IBoost > selectedPreGameBoosts = BoostController.Instance.GetSelectedPreGameBoosts();
            for(int i = 0; i < selectedPreGameBoosts.Count; i ++ )
            {
                IBoost boost = selectedPreGameBoosts[i];
                
                // The reserved-slot list is passed in and then grows by one slot per boost, so
                // each later lookup sees the slots picked for earlier boosts.
                TileSlot slot = board.SlotForPreGameBoost(boost.Item.bonusType, boost.Item.baseItem.itemId, _boardController.levelState.tileSlotsForPreGameBoosts);
                // Any tile already in the chosen slot is destroyed to make room for the boost.
                if (slot.HasTile())
                {
                    slot.TileObject.PrimaryProperty.DestroyGameObject(false, false, false);
                }
                _boardController.levelState.tileSlotsForPreGameBoosts.Add(slot);
            }
            // Energy is charged and a start event recorded on every setup, including replays of
            // the same level.
            UpdateUserAtGameStart();
            // The view is presented only when the level differs from the last one. For example,
            // replaying level 12 straight after level 12 only raises the update event, but after
            // SetActive(false) the id is 0, so Present runs.
            if(_currentLevelId != levelData.LevelData.levelId)
            {
                _currentLevelId = levelData.LevelData.levelId;
                PuzzleViewController.Present(new PuzzleViewController(){puzzleGame = _game});
            }
            else
            {
                TriggerPuzzleGameUpdated();
            }

            PlayThemedMusic();

            // This acts only if the Animator is in Paused, for example after JumpToEntryState. It
            // then moves to Playing or PreGame depending on preGameStarted.
            SetPaused(false);
            
            _bypassEndGameBonusForTesting = false;
            endGameBonusStarted = false;
        }
        
        public void SetupBackgroundForWorld(int worldId, LevelType levelType)
        {
            // Returns without changes when no background controller was found.
            if(_backgroundController == null)
            {
                return;
            }
            _backgroundController.SetupForRegion(worldId, levelType);
        }

        public static void TriggerPuzzleGameUpdated()
        {
            OnGameControllerPuzzleGameUpdated();
        }
        public static void TriggerOnGopherReachedTop()
        {
            // These helpers read Instance, so they fail if no controller exists when they are
            // raised.
            OnGopherReachedTop(Instance._boardController.BoardAsType<AppPuzzleBoard>());
        }
        public static void TriggerOnGopherCompleted()
        {
            OnGopherCompleted(Instance._boardController.BoardAsType<AppPuzzleBoard>());
        }
        public static void TriggerOnBabiesNeedUpdating()
        {
            OnBabiesNeedUpdating(Instance._boardController.BoardAsType<AppPuzzleBoard>());
        }
        public static void TriggerOnBabiesNeedEncore()
        {
            OnBabiesNeedEncore(Instance._boardController.BoardAsType<AppPuzzleBoard>());
        }
        public static void TriggerOnBlockedBabiesNeedUpdating()
        {
            OnBlockedBabiesNeedUpdating(Instance._boardController.BoardAsType<AppPuzzleBoard>());
        }
        
        public bool IsInTransition()
        {
            // Only Animator layer 0 is checked.
            return _animator.IsInTransition(0);
        }

        public bool IsBabiesEncoreComplete()
        {
            return PuzzleGame.IsBabiesEncoreComplete();
        }
        
        public bool IsPlaying()
        {
            return StateMachineUtils.IsCurrentState(_animator, AppGameStatePlaying.stateName);
        }

        /// <summary>
        /// Pausing works only from Playing, and unpausing only from Paused. Any other call does
        /// nothing. When unpausing before the pre-game has been left, play returns to PreGame, not
        /// Playing.
        /// </summary>
        public void SetPaused(bool paused)
        {
            if(paused && IsPlaying())
            {
                StateMachineUtils.TransitionToState(_animator, AppGameStatePaused.stateName);
            }
            else if(!paused && StateMachineUtils.IsCurrentState(_animator, AppGameStatePaused.stateName))
            {
                if(_game.preGameStarted)
                {
                    StateMachineUtils.TransitionToState(_animator, AppGameStatePlaying.stateName);
                }
                else
                {
                    StateMachineUtils.TransitionToState(_animator, AppGameStatePreGame.stateName);
                }
            }
        }

        public void JumpToEntryState()
        {
            // A cross-fade of zero duration switches to Paused at once, skipping the Animator's
            // normal transitions. The replay path relies on this so that the next SetupForLevel's
            // SetPaused(false) moves out of Paused.
            _animator.CrossFade(AppGameStatePaused.stateName, 0);
        }

        public void ContinuePlaying()
        {
            // This has an effect only in the Upsell state; anywhere else the call does nothing.
            if(StateMachineUtils.IsCurrentState(_animator, AppGameStateUpsell.stateName))
            {
                StateMachineUtils.TransitionToState(_animator, AppGameStatePlaying.stateName);
            }
        }
        
        public void LoseLevel()
        {
            StateMachineUtils.TransitionToState(_animator, AppGameStateLost.stateName);
        }
        
        public bool InTutorial()
        {
            return _game.InTutorial();
        }
        
        /// <summary>
        /// The bypass flag set by CompleteGoal overrides the game's own setting.
        /// </summary>
        public bool EndGameBonusDisabled()
        {
            if(_bypassEndGameBonusForTesting)
            {
                return true;
            }
            return _game.EndGameBonusDisabled();
        }

        /// <summary>
        /// Every condition must hold. The cheap state checks come first and each one returns early.
        /// </summary>
        public bool CanCurrentlyMakeMoves()
        {
            if(!IsPlaying())
            {
                return false;
            }
            if(IsBoostSlotSelectionPending())
            {
                return false;
            }
            if(!_game.CanCurrentlyMakeMoves())
            {
                return false;
            }
            if(_game.movesLeft == 0)
            {
                return false;
            }
            return true;
        }

        public int MovesLeft()
        {
            return _game.movesLeft;
        }
        
        public bool ValidTouch(TileSlot slot)
        {
            // This and the two wrappers that follow forward to _game and add no checks of their
            // own.
            if(!_game.ValidTouch(slot))
            {
                return false;
            }
            return true;
        }
        
        public bool ValidMove(TileSlot[] tileSlotsSwapped)
        {
            if(!_game.ValidMove(tileSlotsSwapped))
            {
                return false;
            }
            return true;
        }
        
        public bool CanCreateSpecialTile(SpecialTileType specialTileType)
        {
            if(!_game.CanCreateSpecialTileType(specialTileType))
            {
                return false;
            }
            return true;
        }

        public bool CanStillMakeMoves()
        {
            return _game.CanStillMakeMoves();
        }
        
        public bool ValidBoostSlotSelectedForTutorial(TileSlot slot)
        {
            return _game.ValidBoostSlotSelectedForTutorial(slot);
        }
        
        public int CurrentTileCountForType(Tile.TileType type)
        {
            // Tile types not yet counted return the default value of 0.
            return _boardController.levelState.tileCounterGame.GetValueOrDefault(type);
        }
        
        public bool ReachedGoal()
        {
            // Returns false before a level is set up instead of throwing.
            if(_game == null || _game.WinCondition == null)
            {
                return false;
            }
            
            return _game.WinCondition.ReachedGoal();
        }
        
        public int MovesMade()
        {
            return _game.movesMade;
        }
        
        public void WinGame()
        {
            // The GameWon guard makes repeated calls do nothing. Move counts are captured before
            // anything else changes.
            if(!_game.GameWon)
            {
                _boardController.levelState.movesMadeAtEnd = _game.movesMade;
                _boardController.levelState.movesLeftAtEnd = _game.movesLeft;

                ShowFlavorTextPopup("EndGameTextYouWin");

                // The update event is raised before GameWon is set, so handlers that run during it
                // still see false.
                TriggerPuzzleGameUpdated();
                _game.GameWon = true;
                // One event is sent per counted tile type, carrying the type as an int and its
                // count. For example, a counter of {Red: 14, Blue: 9} sends two events.
                foreach(var tileCount in _boardController.levelState.tileCounterGame)
                {
                    EventManager.BroadcastEvent(new DestroyTilesAndWinEvent (_game.levelData.levelData.levelId.ToString(), (int)tileCount.Key, tileCount.Value));
                }
            }
        }
        
        public void UpdateWinConditionWithTileRemoval(TileSlot slot, MatchedTiles match, ITilePrimaryProperty primaryProperty)
        {
            _game.WinCondition.UpdateProgressWithTileRemoval(slot, this, _boardController, match, primaryProperty);
        }

        public void UpdateWinConditionWithSlotPropertyRemoval(TileSlot slot, TileSlotProperty property)
        {
            _game.WinCondition.UpdateProgressWithSlotPropertyRemoval(slot, this, _boardController, property);
        }
        
        /// <summary>
        /// The index is the list count before the add, so queued removals are numbered 0, 1, 2 in
        /// the order they arrive. They stay queued until ProcessPendingTileRemovals hands the list
        /// to the win condition.
        /// </summary>
        public void AddPendingRemoval(TileSlot slot, MatchedTiles match, ITilePrimaryProperty primaryProperty)
        {
            PendingRemoval pendingRemoval = new PendingRemoval();
            pendingRemoval.slot = slot;
            pendingRemoval.recipeIngredient = primaryProperty.RecipeIngredient;
            pendingRemoval.match = match;
            pendingRemoval.index = _boardController.levelState.pendingRemovals.Count;
            _boardController.levelState.pendingRemovals.Add(pendingRemoval);
        }

        public void AddPendingSlotPropertyRemoval(TileSlot slot, TileSlotProperty property)
        {
            // A null slot is ignored. Property removals carry no match, which tells them apart
            // from tile removals in the same list.
            if(slot != null)
            {
                PendingRemoval pendingRemoval = new PendingRemoval();
                pendingRemoval.slot = slot;
                pendingRemoval.recipeIngredient = property.RecipeIngredient;
                pendingRemoval.match = null;
                pendingRemoval.index = _boardController.levelState.pendingRemovals.Count;
                _boardController.levelState.pendingRemovals.Add(pendingRemoval);
            }
        }
        
        public void ProcessPendingTileRemovals()
        {
            _game.WinCondition.ProcessPendingTileRemovals(_boardController.levelState.pendingRemovals, this);
        }

        /// <summary>
        /// The flight starts at the slot and ends at the vortex. Without a flying image, it uses
        /// the plain ingredient image for the vortex's recipe type. This method always returns
        /// true.
        /// </summary>
        public bool AddFlyingVortexAmount(TilePrimaryPropertyVortex vortex, IRecipeIngredient recipeIngredient, TileSlot slot, float delay, int width = 1, int height = 1)
        {
            Vector3 startPosition = slot.transform.position;
            
            BoardAnimationRecipeTargetVortex targetInfo = new BoardAnimationRecipeTargetVortex();
            targetInfo.vortex = vortex;
            targetInfo.recipeIngredient = recipeIngredient;
            
            string useTexturePath = recipeIngredient.FlyingIngredientImage;
            if(string.IsNullOrEmpty(useTexturePath))
            {
                // RecipeStateNone picks the image for a recipe with no special state.
                useTexturePath = Recipe.IngredientImage(Recipe.RecipeState.RecipeStateNone, recipeIngredient.VortexRecipeType);
            }
            
            // SetParent with worldPositionStays false keeps the animation's local transform as
            // created, now relative to this controller.
            IBoardAnimation recipeFlyingTile = BoardAnimationRecipe.MakeObject(targetInfo, useTexturePath, startPosition, vortex.gameObject.transform.position, delay);
            
            (recipeFlyingTile as MonoBehaviour).transform.SetParent(this.transform, false);

            _flyingRecipeObjects.Add(recipeFlyingTile);
            return true;
        }
        
        public bool AddFlyingRecipeAmount(WinConditionRecipe winCondition, RecipeManager.CollectedTile collectedTile, float delay, int width = 1, int height = 1)
        {
            Recipe recipe = collectedTile.recipe;
            TileSlot slot = collectedTile.tileSlot;
            
            Vector3 startPosition = slot.transform.position;
            
            // Returns false only when the collected tile has no recipe.
            if(recipe == null)
            {
                return false;
            }
            
            // If the recipe's baby has no view, there is nowhere to fly to. The win condition is
            // updated at once and no animation is created.
            if((recipe.babyController != null && recipe.babyController.babyView == null) ||
               (recipe.gopherBabyController != null && recipe.gopherBabyController.babyView == null))
            {
                winCondition.UpdateForRecipe(recipe);
                TriggerPuzzleGameUpdated();
                return true;
            }
            
            BoardAnimationRecipeTargetNormal targetInfo = new BoardAnimationRecipeTargetNormal();
            targetInfo.recipe = recipe;
            targetInfo.winCondition = winCondition;
            
            string useTexturePath = collectedTile.recipeIngredient.FlyingIngredientImage;
            if(string.IsNullOrEmpty(useTexturePath))
            {
                useTexturePath = recipe.IngredientImage();
            }

            IBoardAnimation recipeFlyingTile = BoardAnimationRecipe.MakeObject(targetInfo, useTexturePath, startPosition, recipe.FlyTarget().transform.position, delay);
            
            (recipeFlyingTile as MonoBehaviour).transform.SetParent(this.transform, false);

            // Flights from a vortex are tracked with the board's animations instead of being
            // stepped in this controller's Update.
            if(collectedTile.emittedFromVortex)
            {
                _boardController.levelState.boardAnimations.Add(recipeFlyingTile);
            }
            else
            {
                _flyingRecipeObjects.Add(recipeFlyingTile);
            }
            return true;
        }
        
        /// <summary>
        /// The drop-target animation is always added to the board. The flight to the recipe is
        /// added only when a recipe is given.
        /// </summary>
        public void AddThirstyAnimation(Recipe recipe, TileSlot slot)
        {
            Vector3 startPosition = slot.transform.position;

            IBoardAnimation thirstyAnimation = BoardAnimationThirsty.MakeObject(startPosition, slot.properties.GetValueOrDefault(TileSlotPropertyType.DropTarget));
            _boardController.levelState.boardAnimations.Add(thirstyAnimation);
            
            if(recipe != null)
            {
                IBoardAnimation thirstyFlyingTile = BoardAnimationThirstyFlying.MakeObject(recipe, startPosition, recipe.FlyTarget());
                (thirstyFlyingTile as MonoBehaviour).transform.SetParent(this.transform, false);
                _flyingRecipeObjects.Add(thirstyFlyingTile);
            }
        }

        public void UpdateMovesMade()
        {
            _game.MakeMove();
            
            TriggerPuzzleGameUpdated();
            
            // The popup fires only when exactly 5 moves are left after this move and the goal is
            // not yet reached. For example, 6 moves drop to 5 and the popup shows; since showOnce
            // defaults to true, it shows at most once per level.
            if(_game.movesLeft == 5 && !ReachedGoal())
            {
                ShowFlavorTextPopup("EndGameTextFiveMoves");
            }
        }

        public bool IsRecipeType(IRecipeIngredient recipeIngredient)
        {
            return _game.IsRecipeType(recipeIngredient);
        }
        
        public bool CanRecipeBeFilledWithMatch(MatchedTiles match)
        {
            return _game.WinCondition.CanProgressBeCompleteWithMatch(match);
        }
        
        public List<Recipe> FirstNRecipesThatCanBeCleared(Recipe.RecipeState state, int n)
        {
            return _game.WinCondition.FirstNRecipesThatCanBeCleared(state, n);
        }
        
        public void UpdateUserAtGameStart()
        {
            StartLevelChangeEventMessage changeEvent = new StartLevelChangeEventMessage();
            changeEvent.levelNumber = _game.levelData.LevelData.levelId;
            Singleton<ChangeEventController>.Instance.AddChangeEvent(changeEvent);
            
            // The energy cost is applied as a negative addition to the player's energy.
            _energyManager.AddToEnergy(-_game.levelData.levelData.energyCost, false);
        }

        public bool HasCompletedLevel(int levelId)
        {
            ILevelProgressMessage levelProgress = _levelProgress.LevelProgressForLevel(levelId);
            // A level counts as completed only if it has a progress record with at least one star.
            return ((levelProgress != null) && (levelProgress.LevelProgress.stars > 0));
        }
                
        public void UpdateUserAfterGame(bool won)
        {
            // Without a score calculator, nothing is recorded.
            if(_game.ScoreCalculator == null)
            {
                return;
            }
            // On a loss the move counts are captured here; on a win WinGame has already stored
            // them.
            if(!won)
            {
                _boardController.levelState.movesMadeAtEnd = _game.movesMade;
                _boardController.levelState.movesLeftAtEnd = _game.movesLeft;
            }
            
            FinishLevel finishLevel = new FinishLevel()
            {
                game = _game,
                levelProgressDictionary = _levelProgress,
                energyManager = _energyManager,
                levelState = _boardController.levelState,
            };
            finishLevel.DoFinishLevelActions(won);
        }
        
        public void CompleteGoal(bool bypassEndGameBonus)
        {
            // The goal is forced complete. The end-game bonus starts here only if the board is
            // idle at this moment; otherwise this method does not start it.
            _bypassEndGameBonusForTesting = bypassEndGameBonus;
            _game.WinCondition.CompleteGoal();
            TriggerPuzzleGameUpdated();

            if(_boardController.IsIdle())
            {
                TriggerOnBabiesNeedUpdating();
                // The transition targets the board controller's own Animator, not this
                // controller's.
                StateMachineUtils.TransitionToState(_boardController.GetComponent<Animator>(), AppBoardStateEndGameBonus.stateName);
            }
        }

        public void ClearRecipeStateForVisibleRecipesOfTypeRecipes(Recipe.RecipeState recipeState, Recipe.RecipeType recipeType)
        {
            _game.WinCondition.ClearRecipeStateForVisibleRecipesOfTypeRecipes(recipeState, recipeType, _boardController.BoardAsType<AppPuzzleBoard>());
        }

        public void ClearRecipeStateForAllVisibleRecipes(Recipe.RecipeState recipeState)
        {
            _game.WinCondition.ClearRecipeStateForAllVisibleRecipes(recipeState, _boardController.BoardAsType<AppPuzzleBoard>());
        }

        public void Lose()
        {
            // Sets -1, a value separate from the 0 set by UseAllMoves.
            _game.movesLeft = -1;
        }
        
        public void UseAllMoves()
        {
            _game.movesLeft = 0;
        }
        
        public bool GameIsImpossible()
        {
            return _game.impossibleGame;
        }
        
        public void SetGameIsImpossible(bool impossible)
        {
            _game.impossibleGame = impossible;
        }
        
        public bool BoardAnimating()
        {
            return _flyingRecipeObjects.Animating();
        }

        public bool HasTilesFlyingToRecipe()
        {
            return _game.WinCondition.HasTilesFlyingToRecipe();
        }
        
        public bool IsNewHighScore()
        {
            // Uses a strict comparison, so a score equal to the stored high score does not count
            // as new.
            return _levelProgress.HighScoreForLevel(_currentLevelId) < _game.ScoreCalculator.Score;
        }

        public void ShowLevelCompletion(bool wonNewLevel, bool newHighScore, List<int> babiesAcquired)
        {
            LevelCompletion levelCompletion = new LevelCompletion(_game);
            levelCompletion.DoLevelCompletion(wonNewLevel, newHighScore, babiesAcquired);
        }
                
        public void LeavingPreGame()
        {
            // Setting preGameStarted makes a later unpause return to Playing instead of PreGame.
            _game.preGameStarted = true;
            _game.StartTutorial(_boardController.BoardAsType<AppPuzzleBoard>());
        }
        
        /// <summary>
        /// Order: refill energy by the item's bonus amount, record the current attempt as a loss,
        /// force the Animator into Paused, and then reload the same level through the application
        /// controller.
        /// </summary>
        public void AddLivesAndReplayLevel()
        {
            AppItemMessage item = GameContextModel<Belsavel.Items.ItemDictionaryMessage, AppItemList>.Instance.LoadById(GameContextModel<AppConstantsMessage, AppConstants>.Instance.EnergyRefillItemId);
            GameContextModel<IUserInfoMessage, Belsavel.Energy.EnergyManager>.Instance.AddToEnergy((int)item.bonusAmount, false);
            UpdateUserAfterGame(false);
            JumpToEntryState();
            Singleton<ApplicationController>.Instance.TransitionToGame(_game.levelData.LevelData.levelId, -1);
        }

        public void AddMovesAndContinuePlaying()
        {
            AppItemMessage item = GameContextModel<Belsavel.Items.ItemDictionaryMessage, AppItemList>.Instance.LoadById(GameContextModel<AppConstantsMessage, AppConstants>.Instance.ExtraMovesItemId);
            // The item's bonus amount is added as moves before ContinuePlaying, which leaves the
            // upsell only if the Animator is in that state.
            AddMovesToGame((int)item.bonusAmount);
            ContinuePlaying();
        }
        
        public void AddMovesToGame(int changeAmount)
        {
            // There is no clamp, so a negative amount takes moves away.
            _game.movesLeft += changeAmount;
            TriggerPuzzleGameUpdated();
        }

        public bool IsBoostSlotSelectionPending()
        {
            return BoostController.Instance.WaitingForTouchSelection(_boardController.Board);
        }
        
        public void AddMatchedTilesToBoardLevelState(MatchedTiles matches)
        {
            _boardController.levelState.matchedTiles.Add(matches);
        }

        public bool BoardIsIdle()
        {
            return _boardController.IsIdle();
        }
        
        public void SetBoardEnabled(bool enabled)
        {
            _boardController.SetTilesEnabled(enabled);
        }
        
        public TilePrimaryPropertyVortex NearestVortexForRecipeIngredient(GameObject startingGameObject, IRecipeIngredient recipeIngredient)
        {
            return _boardController.NearestVortexForRecipeIngredient(startingGameObject, recipeIngredient);
        }
        
        public void UpdateBoardForRotation()
        {
            _boardController.UpdateBoardForRotation();
        }
        public void ShowFlavorTextPopup(string prefabName, bool showOnce = true)
        {
            // The popup is skipped during a tutorial, while another flavour popup is playing, or
            // when showOnce is true and this prefab was already shown.
            if(PuzzleGame.InTutorial() || flavorTextPlaying || (showOnce && HasShownFlavorTextPopup(prefabName)) )
            {
                return;
            }
            // The popup is marked shown and playing before it is created, so a second request for
            // it in the meantime is skipped.
            _endGameTextShown[prefabName] = true;
            flavorTextPlaying = true;

            ViewManagerRegistry.MainViewManager.Create<Popup>(prefabName, 
            	delegate(Popup popup) {
                    popup.GetOrAddComponent<AndroidBackNoOpBehavior>();
                    popup.Show();
                    
                    // The 4-second timer starts only once the popup has been created and shown.
                    StartCoroutine(EndFlavorTextShowing());
            	});
        }
        public IEnumerator EndFlavorTextShowing()
        {
            // The flag clears after a fixed 4 seconds, whatever happens to the popup itself.
            yield return new WaitForSeconds(4);
            flavorTextPlaying = false;
        }
        public bool HasShownFlavorTextPopup(string prefabName)
        {
            return _endGameTextShown.ContainsKey(prefabName);
        }
        void PlayThemedMusic()
        {
            // Sleepy and Mining levels each have their own track; every other level type plays the
            // recipe track.
            switch(PuzzleGame.levelData.appLevel.goal.levelType)
            {
            case LevelType.Sleepy:
                Singleton<AudioController>.Instance.PlayBGMusic("bg_level_sleepy.wav", true, true);
                break;
            case LevelType.Mining:
                Singleton<AudioController>.Instance.PlayBGMusic("bg_level_digging.wav", true, true);
                break;
            default:
                Singleton<AudioController>.Instance.PlayBGMusic("bg_level_recipe.wav", true, true);
                break;
            }
        
        }
        
        public Dictionary<TilePrimaryPropertyType, int> AdditionToBoardLimits()
        {
            return new Dictionary<TilePrimaryPropertyType, int>();
        }
        
        public void UpdateBlockedState(List<TilePrimaryPropertyVortex> breakableVortices)
        {
            // Forwards the breakable vortices to the win condition, which decides what is blocked.
            _game.WinCondition.UpdateBlockedState(breakableVortices);
        }        
    }
}
