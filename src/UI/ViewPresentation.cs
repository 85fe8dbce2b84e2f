/*
 * How a view is shown through ViewPresentationManager: at once, after the views queued before it,
 * or from the background queue once the main queue is empty.
 */
namespace Belsavel.UI
{
    public enum ViewPresentation
    {
        Immediate,
        Queued,
        Background
    }
}
