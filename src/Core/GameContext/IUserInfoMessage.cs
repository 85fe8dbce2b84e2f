namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// A saved-player message that carries the general user info.
	/// </summary>
	public interface IUserInfoMessage
	{
		UserInfoMessage UserInfo { get; }
	}
}
