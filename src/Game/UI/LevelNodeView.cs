/*
 * Draws a level node: the level number, lock-dependent sprites on its Button and Image, and star
 * images that the controller fills in. Configure pulls everything from LevelNodeController. It is
 * rerun when the app enters the map, when the controller refreshes the view, and on user-info
 * updates. SetInteractable toggles the button and also sets a flag that makes later Configure
 * calls show the node locked. On destroy, the view tells the controller so its event listeners are
 * removed.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game.UI
{
    public class LevelNodeView : MonoBehaviour, IConfigurable<LevelNodeController>
    {
        [SerializeField] private FontController levelNumber;
        [SerializeField] private Image[] _stars;
        [SerializeField] private Sprite _unlockedImageSprite = null;
        [SerializeField] private Sprite _unlockedHighlightedButtonSprite = null;
        [SerializeField] private Sprite _unlockedPressedButtonSprite = null;
        [SerializeField] private Sprite _unlockedDisabledButtonSprite = null;
        [SerializeField] private Sprite _lockedImageSprite = null;
        [SerializeField] private Sprite _lockedHighlightedButtonSprite = null;
        [SerializeField] private Sprite _lockedPressedButtonSprite = null;
        [SerializeField] private Sprite _lockedDisabledButtonSprite = null;
        private LevelNodeController _controller;
        private bool _forceDisable;

        /// <summary>
        /// Starts at -1 so the first Configure writes the number for any non-negative id; later
        /// calls rewrite the text only when the id changes.
        /// </summary>
        private int _displayedLevelId = -1;

        public void Configure(LevelNodeController inputController)
        {
            _controller = inputController;

            int newLevelId = _controller.LevelDataMessage.levelData.levelId;
            if (newLevelId != _displayedLevelId) {
                levelNumber.text = newLevelId.ToString();
                _displayedLevelId = newLevelId;
            }

            // The node is unlocked only when a progress entry exists and SetInteractable(false)
            // has not been called since the last SetInteractable(true).
            if (_controller.LevelProgressMessage != null && !_forceDisable)
            {
                SetLocked(false);
            }
            else
            {
                SetLocked(true);
            }

            _controller.LoadStars(_stars);
        }

        public void SetInteractable(bool interactable)
        {
          var button = gameObject.GetComponent<Button>();
          button.interactable = interactable;

          // The flag takes effect at the next Configure, not on the current sprites.
          _forceDisable = !interactable;
        }

        public void SetLocked(bool locked)
        {
            var button = gameObject.GetComponent<Button>();
            var s8Image = gameObject.GetComponent<Image>();
            // Both branches set the base sprite and replace the whole SpriteState, so the
            // highlighted, pressed and disabled looks all match the lock state.
            if( locked ) {
                s8Image.sprite = _lockedImageSprite;
                var spriteState = new SpriteState {
                    highlightedSprite = _lockedHighlightedButtonSprite,
                    pressedSprite     = _lockedPressedButtonSprite,
                    disabledSprite    = _lockedDisabledButtonSprite,
                };
                button.spriteState = spriteState;
            }
            else {
                s8Image.sprite = _unlockedImageSprite;
                var spriteState = new SpriteState {
                    highlightedSprite = _unlockedHighlightedButtonSprite,
                    pressedSprite     = _unlockedPressedButtonSprite,
                    disabledSprite    = _unlockedDisabledButtonSprite,
                };
                button.spriteState = spriteState;
            }
        }

        private void Awake()
        {
            // Subscribed in Awake and removed in OnDestroy; RefreshView does nothing until
            // Configure has set a controller.
            ApplicationController.OnApplicationDidEnterMap += RefreshView;
        }

        private void RefreshView()
        {
          if(_controller != null) {
            Configure(_controller);
          }
        }

        void OnDestroy()
        {
            if(_controller != null) {
                // Lets the controller drop its static event listeners, which would otherwise keep
                // calling into a node whose view is gone.
                _controller.OnViewDestroy();
            }

            ApplicationController.OnApplicationDidEnterMap -= RefreshView;
        }

        public void NodePressed()
        {
            _controller.OpenLevelSelection();
        }
    }
}
