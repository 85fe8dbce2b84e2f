/*
 * Marks an object that a view (Dialog) reports its events to once subscribed.
 */
namespace Belsavel.UI
{
    public interface IViewEventSubscriber
    {
    }
}
