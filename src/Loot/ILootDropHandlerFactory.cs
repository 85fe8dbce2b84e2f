/*
 * Grants the rewards of one item loot's drops, with the change event that reports them.
 */
using System.Collections.Generic;
using Belsavel.Rewards;

namespace Belsavel.Loot
{
    public interface ILootDropHandlerFactory
    {
        void ApplyReward(List<IRewardDescriptor> rewards, ILootDropChangeEvent lootDropChangeEvent, int itemLootId);
    }
}
