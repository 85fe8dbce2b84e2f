/*
 * Freezes the main canvas behind a dialog: PauseAndDisplay shows a still of it instead of the live
 * canvas until the dialog carrying SnapshotRemovalBehavior goes away.
 */
using UnityEngine;

namespace Belsavel.UI.Snapshotter
{
    public static class MainCanvasSnapshotter
    {
        public static bool IsDisplayed { get; private set; }

        public static void PauseAndDisplay()
        {
            IsDisplayed = true;
        }

        public static void Remove()
        {
            IsDisplayed = false;
        }
    }

    public class SnapshotRemovalBehavior : MonoBehaviour
    {
        void OnDestroy()
        {
            MainCanvasSnapshotter.Remove();
        }
    }
}
