/*
 * Turns an item reward message into a reward descriptor; each GetReward builds a fresh
 * RewardDescriptor and reads the storage-capacity flag from SharedConstants at call time.
 */
using Belsavel.Core.AppConstants;
using Belsavel.Rewards;

namespace Belsavel.Loot
{
    public class LootDropItemReward
    {
        private LootDropItemRewardMessage _message;

        public LootDropItemReward(LootDropItemRewardMessage message)
        {
            _message = message;
        }

        public IRewardDescriptor GetReward()
        {
            var descriptor = new RewardDescriptor();
            descriptor.ItemId = _message.itemId;
            descriptor.ItemQuantity = _message.itemQuantity;
            descriptor.CheckStorageCapacity = SharedConstants.Instance.CheckStorageCapacityForLoot;
            return descriptor;
        }
    }
}
