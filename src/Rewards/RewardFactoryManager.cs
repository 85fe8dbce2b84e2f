namespace Belsavel.Rewards
{
	/// <summary>
	/// Holds the reward factory the app installed at start.
	/// </summary>
	public static class RewardFactoryManager
	{
		public static IRewardFactory Factory { get; private set; }

		public static void SetFactory(IRewardFactory factory)
		{
			Factory = factory;
		}
	}
}
