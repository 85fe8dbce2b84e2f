/*
 * Builds the connection error screen from the error that ConnectionErrorHandler left in its static
 * fields. On Awake it places a dialog under the canvas that shows the error code and message. When
 * the stored error is a maintenance error, it also loads a mandatory notice dialog filled from the
 * first DisplayNotices entry in the stored response. A retry press clears the scene and reloads
 * the login scene, and OnDestroy unsubscribes that handler from the dialog's view.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.DisplayNotice;
using Belsavel.DisplayNotice.UI;
using Belsavel.UI;

namespace Belsavel.Core
{
    public class ConnectionErrorPresenter : MonoBehaviour
    {
        public Canvas canvas;

        public GameObject dialogPrefab;
        private GameObject _dialogObject;
        public string loginScene = "LoginScene";
        public string mandatoryNoticeDialogPrefab = "Prefabs/Dialogs/MandatoryNoticeDialog";

        /// <summary>
        /// Without a canvas or a dialog prefab nothing is built, and OnDestroy then skips its
        /// unsubscribe because _dialogObject stays null.
        /// </summary>
        void Awake()
        {
            if (canvas == null)
            {
                return;
            }
            if (dialogPrefab == null)
            {
                return;
            }
            
            _dialogObject = Instantiate<GameObject>(dialogPrefab);
            _dialogObject.transform.SetParent(canvas.transform, false);
            ConnectionErrorView view = _dialogObject.GetComponent<ConnectionErrorView>();
            view.RetryButtonPressed += HandleRetryButtonPressed;
            // Needs the handler to have recorded an error first; for example, code 500 with
            // message "Timeout" shows as "500: Timeout".
            string message = string.Format("{0}: {1}", ConnectionErrorHandler.lastErrorMessage.code, ConnectionErrorHandler.lastErrorMessage.message);
            view.UpdateErrorMessage(message);

            DisplayMaintenanceErrorIfNeeded();
        }

        private void DisplayMaintenanceErrorIfNeeded()
        {
            if (ConnectionErrorHandler.lastErrorMessage.IsMaintenanceError)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>(mandatoryNoticeDialogPrefab));
                // Makes sure the notice dialog has a ViewManager before its view is configured.
                go.GetOrAddComponent<ViewManager>();
                
                MandatoryNoticeView view = go.GetComponent<MandatoryNoticeView>();
                INoticeMessage notice = null;
                
                ProtobufMessage message = null;
                // If the response holds no "DisplayNotices" entry, the notice dialog is
                // instantiated but never configured or attached to the canvas.
                ConnectionErrorHandler.lastResponse.deserializedModelMessages.TryGetValue("DisplayNotices", out message);
                if (message != null)
                {
                    DisplayNoticesMessage noticesMessage = (DisplayNoticesMessage)message;
                    if (noticesMessage != null && noticesMessage.displayNotices != null && noticesMessage.displayNotices.Count > 0) 
                    {
                        notice = noticesMessage.displayNotices[0];

                        try
                        {
                            MandatoryNoticeViewController controller = new MandatoryNoticeViewController();
                            controller.SetNoticeMessage(notice);
                        
                            MandatoryNoticeViewConfig config = new MandatoryNoticeViewConfig();
                            config.controller = controller;
                            config.message = (MandatoryNoticeMessage)notice;
                            view.Configure(config);
                            // Attached to the canvas only after Configure returns, so an exception
                            // leaves the dialog unparented and only logged.
                            go.transform.SetParent(canvas.transform, false);
                        }
                        catch(System.Exception e)
                        {
                            Debug.Log("Notice Failed to Activate: " + e.Message);
                        }
                    }
                }
            }
        }
        
        void OnDestroy()
        {
            if (_dialogObject == null)
            {
                return;
            }
            
            ConnectionErrorView view = _dialogObject.GetComponent<ConnectionErrorView>();
            view.RetryButtonPressed -= HandleRetryButtonPressed;
        }
        
        protected void HandleRetryButtonPressed()
        {
            GameObjectExtensions.DestroyAllObjectsInScene();
            Application.LoadLevel(loginScene);
        }
    }
}
