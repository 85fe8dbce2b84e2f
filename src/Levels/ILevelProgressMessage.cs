using Belsavel.Core.GameContext;

namespace Belsavel.Levels
{
	/// <summary>
	/// An app's level-progress message, holding the shared LevelProgressMessage.
	/// </summary>
	public interface ILevelProgressMessage
	{
		LevelProgressMessage LevelProgress { get; }
	}
}
