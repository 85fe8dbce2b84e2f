/*
 * A request message for the game server: the common request header it carries.
 */
namespace Belsavel.Core.API
{
	public interface IAPIRequest
	{
		RequestMessage RequestMessage { get; set; }
	}
}
