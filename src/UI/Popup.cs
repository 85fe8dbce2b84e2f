/*
 * A view shown above the game, such as the flavour texts at the end of a level. Close (its close
 * button) takes it away and tells whoever waits for that through OnClosed.
 */
using System;
using UnityEngine;

namespace Belsavel.UI
{
    public class Popup : MonoBehaviour
    {
        public bool shown;
        public event Action OnClosed = delegate { };

        public void Show()
        {
            shown = true;
            gameObject.SetActive(true);
        }

        public void Close()
        {
            Destroy(gameObject);
            OnClosed();
        }
    }
}
