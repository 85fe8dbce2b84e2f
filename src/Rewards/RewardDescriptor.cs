/*
 * A settable reward descriptor; CheckStorageCapacity is false unless set.
 */
namespace Belsavel.Rewards
{
	public class RewardDescriptor : IRewardDescriptor
	{
		public int ItemId { get; set; }
		public int ItemQuantity { get; set; }
		public bool CheckStorageCapacity { get; set; }
	}
}
