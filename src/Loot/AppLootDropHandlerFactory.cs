/*
 * The game's handler of loot rewards: each reward's items go into the player's board storage.
 */
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Rewards;

namespace Belsavel.Loot
{
    public class AppLootDropHandlerFactory : ILootDropHandlerFactory
    {
        public void ApplyReward(List<IRewardDescriptor> rewards, ILootDropChangeEvent lootDropChangeEvent, int itemLootId)
        {
            foreach (IRewardDescriptor reward in rewards)
            {
                BoardStorageManager.Instance.StoreBoardItem(reward.ItemId, reward.ItemQuantity, false, false);
            }
        }
    }
}
