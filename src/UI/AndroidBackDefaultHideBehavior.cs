/*
 * Put on a dialog to make the Android back button (Escape) hide it.
 */
using UnityEngine;

namespace Belsavel.UI
{
    public class AndroidBackDefaultHideBehavior : MonoBehaviour
    {
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GetComponent<Dialog>().Hide();
            }
        }
    }
}
