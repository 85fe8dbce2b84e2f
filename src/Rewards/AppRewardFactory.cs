/*
 * Makes rewards as RewardDescriptors, leaving CheckStorageCapacity false.
 */
namespace Belsavel.Rewards
{
	public class AppRewardFactory : IRewardFactory
	{
		public IRewardDescriptor MakeReward(int itemId, int itemQuantity)
		{
			return new RewardDescriptor { ItemId = itemId, ItemQuantity = itemQuantity };
		}
	}
}
