namespace Belsavel.Rewards
{
	/// <summary>
	/// A reward to give: a quantity of one item, optionally limited by the player's storage.
	/// </summary>
	public interface IRewardDescriptor
	{
		int ItemId { get; }
		int ItemQuantity { get; }
		bool CheckStorageCapacity { get; }
	}
}
