/*
 * Listens to every failed API request while this object exists, and acts only on connection or
 * maintenance errors. For those it stores the error and the whole response in static fields,
 * clears the scene and loads the scene named by connectionErrorScene. The static fields outlive
 * the scene change, so the error screen can read them after it loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core.API;

namespace Belsavel.Core
{
    public class ConnectionErrorHandler : MonoBehaviour
    {
        public static ErrorMessage lastErrorMessage;
        public static ResponseMessage lastResponse;
        public string connectionErrorScene = "ConnectionErrorScene";
        
        private void Awake()
        {
            StormAPI.OnAPIRequestError += HandleOnAPIRequestError;
        }
        
        
        private void OnDestroy()
        {
            StormAPI.OnAPIRequestError -= HandleOnAPIRequestError;
        }
        
        protected void HandleOnAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            if (response.IsConnectionError || response.IsMaintenanceError)
            {
                lastErrorMessage = response.ErrorMessage;
                lastResponse = response;
                
                LoadConnectionErrorScene();
            }
        }
        
        protected void LoadConnectionErrorScene()
        {
            GameObjectExtensions.DestroyAllObjectsInScene();
            Application.LoadLevel(connectionErrorScene);
        }
        
        /// <summary>
        /// Records only an error message, not a response, before it switches scenes.
        /// </summary>
        public void DebugConnectionError()
        {
            lastErrorMessage = new ErrorMessage("Testing Connection Error", 0);
            LoadConnectionErrorScene();
        }
    }
}
