/*
 * A drop a loot pool can pick: its id, weight, roll limit, the reward it grants and the key of
 * the pool it leads to instead (null for none).
 */
using Belsavel.Rewards;

namespace Belsavel.Loot
{
    public interface ILootDrop
    {
        int LootDropId { get; }
        int MaxRolls { get; }
        int Weight { get; }
        string LootDropRewardKey { get; }
        IRewardDescriptor GetReward();
        bool IsValid();
    }
}
