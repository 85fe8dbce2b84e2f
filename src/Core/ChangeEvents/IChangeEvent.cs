namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// A change the player made, queued for the server with its ChangeEventMessage header.
	/// </summary>
	public interface IChangeEvent
	{
		ChangeEventMessage ChangeEventMessage { get; }
	}
}
