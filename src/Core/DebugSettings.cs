using UnityEngine;

using Belsavel.Core.ChangeEvents;
using Belsavel.Tutorials;
using Belsavel.UI;
using System.Reflection;

namespace Belsavel.Core
{
    [CustomInspector]
    public class DebugSettings : Singleton<DebugSettings>
    {
        [SerializeField]
        [Tooltip("Selects the DebugSettings gameObject in the editor if possible")]
        [Header("Debug KeyBindings")]
        KeyCode _selectSelfKey = KeyCode.D;

        [SerializeField]
        [Tooltip("Skips the tutorial if possible and clears the view presentation queue")]
        KeyCode _clearTutorialAndViewPresentationQueueKey = KeyCode.C;

        [Tooltip("Calls the API to update the SDV")]
        [SerializeField]
        KeyCode _updateSDVKey = KeyCode.BackQuote;

        [Tooltip("Forces a sync error to occur after an API call")]
        [SerializeField]
        KeyCode _forceSyncError = KeyCode.LeftBracket;


        [Range(0.0f, 100.0f)]
        [Header("Debug Properties")]
        public float timescale = 1.0f;

        public bool loggingEnabled = true;

        public static bool showCellInfo = false;

        private void Awake()
        {
            if(!Debug.isDebugBuild)
            {
                Destroy(this);
                return;
            }
        }

        private void Update()
        {
            HandleKeyboardEvents();
        }

        private void OnValidate()
        {
            Time.timeScale = timescale;

            S8Debug.loggingEnabled = loggingEnabled;
        }

        private void HandleKeyboardEvents()
        {
            if(Input.GetKeyDown(_selectSelfKey))
            {
                SelectSelf();
            }
            else if(Input.GetKeyDown(_clearTutorialAndViewPresentationQueueKey))
            {
                ClearTutorialAndViewPresentation();
            }
            else if(Input.GetKeyDown(_updateSDVKey))
            {
                UpdateSDV();
            }
            else if(Input.GetKeyDown(_forceSyncError))
            {
                ForceSyncError();
            }
        }

        private void SelectSelf()
        {
#if UNITY_EDITOR
            // Editor only, no reference in build.
            UnityEditor.Selection.activeObject = gameObject;
#endif
        }

        [MakeInspectorButton]
        private void ClearTutorialAndViewPresentation()
        {
            SkipTutorialIfPossible();
            ClearViewPresentationBackgroundQueue();
        }

        /// <summary>
        /// If we aren't in a tutorial and if this is a debug build, attempt to 
        /// skip the current tutorial.
        /// </summary>
        private void SkipTutorialIfPossible()
        {
            if(!Application.isPlaying)
            {
                return;
            }

            if(TutorialManager.Instance.IsUserInTutorial())
            {
                TutorialManager.Instance.DebugSkipCurrentTutorial();
            }
        }
        
        /// <summary>
        /// If there's some view push to the background queue, immediately clear it.
        /// </summary>
        private void ClearViewPresentationBackgroundQueue()
        {
            if(!Application.isPlaying)
            {
                return;
            }

            var viewController = ViewPresentationManager.Instance;
            InvokePrivateInstanceMethod(viewController, "ClearBackgroundQueue", null);
        }

        [MakeInspectorButton]
        private void SubmitChangeEvents() {
            if(!Application.isPlaying) {
                return;
            }

            ChangeEventController.Instance.DebugSubmitChangeEvents();
        }

        [MakeInspectorButton("Update SDV")]
        private void UpdateSDV() {
            if(!Application.isPlaying) {
                return;
            }

            ChangeEventController.Instance.DebugForceSDVUpdate();
        }

        [MakeInspectorButton]
        private void ForceSyncError()
        {
            if(!Application.isPlaying) {
                return;
            }

            ChangeEventController.Instance.DebugForceSyncError();
        }

        private object InvokePrivateInstanceMethod(object o, string methodName, object[] arguments = null) {
            MethodInfo methodInfo = o.GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
            return methodInfo.Invoke(o, arguments ?? new object[0]);
        }
    }
}
