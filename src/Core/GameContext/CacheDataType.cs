namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// Whether a model's data is the same for every player (System) or the player's own (User).
	/// </summary>
	public enum CacheDataType
	{
		System,
		User
	}
}
