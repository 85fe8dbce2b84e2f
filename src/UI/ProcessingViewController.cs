/*
 * Shows a processing dialog from the given prefab while the player waits; Dismiss hides the one
 * showing.
 */
namespace Belsavel.UI
{
    public class ProcessingViewController
    {
        /// <summary>
        /// Static, so only the most recently created processing dialog of any controller is
        /// tracked.
        /// </summary>
        static Dialog _showing;
        readonly string _prefabName;

        public ProcessingViewController(string prefabName)
        {
            _prefabName = prefabName;
        }

        public static void Present(ProcessingViewController controller, ViewPresentation presentationType)
        {
            ViewPresentationManager.Instance.Push(controller.ShowView, presentationType);
        }

        /// <summary>
        /// With no dialog showing, this only clears the field.
        /// </summary>
        public static void Dismiss()
        {
            if (_showing != null)
            {
                _showing.Hide();
            }
            _showing = null;
        }

        void ShowView()
        {
            // The dialog is created only when the presentation manager runs ShowView, which may
            // come after earlier queued views are removed.
            ViewManagerRegistry.MainViewManager.Create<Dialog>(_prefabName, delegate(Dialog dialog) {
                _showing = dialog;
                dialog.Show();
            });
        }
    }

    /// <summary>Shows the FAQ dialog.</summary>
    public class FAQViewController
    {
        public static void Present(FAQViewController controller)
        {
            // Creates a new FAQ dialog on each call, through the main view manager rather than the
            // presentation queue.
            ViewManagerRegistry.MainViewManager.Create<Dialog>("FAQDialog", dialog => dialog.Show());
        }
    }
}
