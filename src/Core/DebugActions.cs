/*
 * Base of the debug actions a debug build offers; the server's answers to the requests they send
 * are logged.
 */
using UnityEngine;
using Belsavel.Core.API;

namespace Belsavel.Core
{
    public class DebugActions : MonoBehaviour, IAPIRequestObserver
    {
        public virtual void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            Debug.Log("Debug request done: " + request.RequestMessage.name);
        }

        public virtual void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            Debug.LogWarning("Debug request failed: " + request.RequestMessage.name + ": " + response.ErrorMessage.message);
        }
    }
}
