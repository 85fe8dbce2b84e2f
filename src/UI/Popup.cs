/*
 * A view shown above the game, such as the flavour texts at the end of a level.
 */
using UnityEngine;

namespace Belsavel.UI
{
    public class Popup : MonoBehaviour
    {
        public bool shown;

        public void Show()
        {
            shown = true;
            gameObject.SetActive(true);
        }
    }
}
