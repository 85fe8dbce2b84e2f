/*
 * The change event that reports loot drops handed out.
 */
namespace Belsavel.Loot
{
    public interface ILootDropChangeEvent
    {
    }
}
