/*
 * Defines a burrowing creature tile whose logic runs on two enums: State holds where it is in its
 * cycle, and AnimationState names the clip the board view should play. Every clip change goes
 * through SetAnimationState, which asks the view to refresh. The view reports each finished clip
 * back through AnimationDidFinish, which advances State and picks the next clip. The turn loop
 * uses CanMove and DoEndTurnAction, while message.count from the base class marks a stun set by
 * UpdateWithMatch. The tile cannot be swapped, removed or boosted, and it counts as a gopher for
 * quests.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class TilePrimaryPropertyGopher : TilePrimaryPropertyBreakable, Core.IS8MeshDelegate
    {
        public enum State
        {
            Idle,
            DigIn,
            DigOut,
            Dizzy,
            FallStart,
            Fall,
            FallEnd
        }

        public enum AnimationState
        {
            Idle,
            DigIn,
            DigOut,
            DizzyStart,
            Dizzy,
            DizzyEnd,
            FallStart,
            Fall,
            FallEnd
        }

        /// <summary>
        /// Set only once the prefab has loaded; before that, animation changes update the enum
        /// without any view refresh.
        /// </summary>
        private TilePrimaryPropertyGopherBoardView _boardView;
        /// <summary>
        /// Set by DoEndTurnAction. While it is true, CanMove returns false and the next
        /// DoEndTurnAction starts a dig-in.
        /// </summary>
        public bool hasMovedThisTurn;
        public State state;
        public AnimationState animationState;
        public bool readyForGopherMode;

        private IRecipeIngredient _recipeIngredient;

        public TilePrimaryPropertyGopher()
        {
        }

        public override IRecipeIngredient RecipeIngredient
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
        /// Loads the fixed "Gopher" prefab, wires its board view to this instance, and then either
        /// starts digging in or resumes the current clip.
        /// </summary>
        public override void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty)
        {
            this.DestroyGameObject();
            gameObject = new GameObject();
            gameObject.transform.SetParent(parent.tileBehaviour.transform, false);

            Core.PrefabLoader.InstantiateOnObject(gameObject, "Gopher", delegate(GameObject loadedObject)
            {
                _boardView = loadedObject.GetComponent<TilePrimaryPropertyGopherBoardView>();
                _boardView.Configure(this);

                // A fresh instance has animationState Idle, the enum default, so it opens with the
                // dig-in clip. An instance already in another state replays that clip on the new
                // view.
                if (animationState == AnimationState.Idle)
                {
                    StartDigIn();
                }
                else
                {
                    _boardView.Refresh();
                }

                if (previousPrimaryProperty != null)
                {
                    previousPrimaryProperty.DestroyGameObject();
                }
            });
        }

        public override bool AffectedByBoost(BonusType bonusType)
        {
            return false;
        }

        public override bool CanFall()
        {
            return true;
        }

        public override bool PreventsScroll()
        {
            return false;
        }

        public override bool CanBeSwapped()
        {
            return false;
        }

        public override bool CanBeRemoved()
        {
            return false;
        }

        public override TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.Gopher;
        }

        public override string MaterialNameForCount()
        {
            return string.Empty;
        }

        public override string DamageParticleName()
        {
            return string.Empty;
        }

        public override void StartFall()
        {
            // The guard stops a repeated start while already in the Fall loop; the FallStart clip
            // hands over to Fall in AnimationDidFinish.
            if (state == State.Fall) return;

            state = State.FallStart;
            SetAnimationState(AnimationState.FallStart);
            Singleton<Audio.AudioController>.Instance.PlaySFX("sfx_gopher_fall.wav");
        }

        public override void EndFall()
        {
            if (state == State.FallEnd) return;

            state = State.FallEnd;
            SetAnimationState(AnimationState.FallEnd);
            Singleton<Audio.AudioController>.Instance.PlaySFX("sfx_gopher_land.wav");
        }

        /// <summary>
        /// A match stuns the gopher rather than removing it. Setting count to 1 keeps CanMove false
        /// until DoEndTurnAction clears it, and the stun-start clip is followed by replayed Dizzy
        /// clips.
        /// </summary>
        public override bool UpdateWithMatch(Tile t, MatchedTiles match, float delay)
        {
            SetAnimationState(AnimationState.DizzyStart);
            Singleton<Audio.AudioController>.Instance.PlaySFXNoOverlap("sfx_gopher_stun.wav", 10);
            message.count = 1;
            state = State.Dizzy;
            return false;
        }

        void StartDigIn()
        {
            if (state == State.DigIn) return;

            state = State.DigIn;
            SetAnimationState(AnimationState.DigIn);
        }

        public void StartDigOut()
        {
            if (state == State.DigOut) return;

            state = State.DigOut;
            SetAnimationState(AnimationState.DigOut);
        }

        void EndDizzy()
        {
            if (state == State.Idle) return;

            state = State.Idle;
            SetAnimationState(AnimationState.DizzyEnd);
        }

        public bool CanMove()
        {
            // Example: after a stun the count is 1, so this returns false even when
            // hasMovedThisTurn is false.
            if (hasMovedThisTurn || message.count > 0) return false;

            return true;
        }

        /// <summary>
        /// A turn can end three ways. A gopher that has moved digs in. A stunned one wakes, with
        /// count set back to 0 and the stun-end clip played, and is marked as moved. An idle one is
        /// only marked as moved.
        /// </summary>
        public void DoEndTurnAction()
        {
            if (hasMovedThisTurn)
            {
                StartDigIn();
            }
            else if (message.count > 0)
            {
                message.count = 0;
                EndDizzy();
                hasMovedThisTurn = true;
            }
            else
            {
                hasMovedThisTurn = true;
            }
        }

        /// <summary>
        /// Stores the clip before refreshing so that Refresh reads the new value; without a view,
        /// only the field changes.
        /// </summary>
        void SetAnimationState(AnimationState animationState_)
        {
            animationState = animationState_;
            if (_boardView != null)
            {
                _boardView.Refresh();
            }
        }

        bool ShouldEnterGopherMode()
        {
            return false;
        }

        void EnterGopherMode()
        {
        }

        /// <summary>
        /// Builds a new list on each call holding only the gopher type.
        /// </summary>
        public override List<Tile.TileType> TypesForQuestCounts()
        {
            List<Tile.TileType> list = new List<Tile.TileType>();
            list.Add(Tile.TileType.TileTypeGopher);
            return list;
        }

        #region Core.IS8MeshDelegate

        /// <summary>
        /// Called by the mesh animation when a clip ends. Dizzy and Idle replay their own clip,
        /// which keeps those loops running because the view plays each clip once. DigIn settles
        /// into Idle, FallStart moves on to Fall, and FallEnd sets Idle with a dig-in clip. DigOut
        /// goes back to dig-in, since ShouldEnterGopherMode returns false. State.Fall has no case,
        /// so the fall clip stops there until EndFall is called.
        /// </summary>
        public void AnimationDidFinish()
        {
            switch (state)
            {
                case (State.DigIn):
                {
                    SetAnimationState(AnimationState.Idle);
                    break;
                }

                case (State.DigOut):
                {
                    if (ShouldEnterGopherMode())
                    {
                        EnterGopherMode();
                    }
                    else
                    {
                        state = State.DigIn;
                        SetAnimationState(AnimationState.DigIn);
                    }
                    break;
                }

                case (State.Idle):
                {
                    SetAnimationState(AnimationState.Idle);
                    break;
                }

                case (State.Dizzy):
                {
                    SetAnimationState(AnimationState.Dizzy);
                    break;
                }

                case (State.FallStart):
                {
                    state = State.Fall;
                    SetAnimationState(AnimationState.Fall);
                    break;
                }

                case (State.FallEnd):
                {
                    state = State.Idle;
                    SetAnimationState(AnimationState.DigIn);
                    break;
                }
            }
        }

        #endregion

        public override void TileActivationDidChange(bool active)
        {
        }
    }
}
