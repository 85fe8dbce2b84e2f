/*
 * A boost the player chose, backed by its item.
 */
namespace Belsavel.Game
{
    public interface IBoost
    {
        AppItemMessage Item { get; }
    }
}
