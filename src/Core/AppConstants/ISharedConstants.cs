namespace Belsavel.Core.AppConstants
{
	/// <summary>
	/// A constants message that carries the constants shared by every game.
	/// </summary>
	public interface ISharedConstants
	{
		SharedConstantsMessage SharedConstants { get; }
	}
}
