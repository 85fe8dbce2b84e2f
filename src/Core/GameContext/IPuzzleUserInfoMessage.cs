namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// A saved-player message that carries the puzzle user info (level progress).
	/// </summary>
	public interface IPuzzleUserInfoMessage
	{
		PuzzleUserInfoMessage PuzzleUserInfo { get; }
	}
}
