/*
 * Exposes the dialog's retry button as the RetryButtonPressed event and shows an error string in a
 * text field, which may be unset. The event starts with an empty handler, so raising it with no
 * subscribers does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.UI;

namespace Belsavel.Core
{
    public class ConnectionErrorView : MonoBehaviour
    {
        public event System.Action RetryButtonPressed = () => {};
        
        [SerializeField]
        private Text errorMsgText;
        
		public void HandleRetryButtonPressed() 
		{
            RetryButtonPressed();
		}
        
        public void UpdateErrorMessage(string message)
        {
            if (errorMsgText == null)
            {
                return;
            }
            
            errorMsgText.text = message;
        }
    }
}
