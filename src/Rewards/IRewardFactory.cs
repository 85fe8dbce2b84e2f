namespace Belsavel.Rewards
{
	/// <summary>
	/// The app's way of describing a reward of an item.
	/// </summary>
	public interface IRewardFactory
	{
		IRewardDescriptor MakeReward(int itemId, int itemQuantity);
	}
}
