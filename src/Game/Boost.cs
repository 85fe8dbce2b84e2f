/*
 * A boost chosen from an item the player owns.
 */
namespace Belsavel.Game
{
    public class Boost : IBoost
    {
        public AppItemMessage Item { get; set; }
    }
}
