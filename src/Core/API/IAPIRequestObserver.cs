/*
 * Receives the game server's answer to a request it sent through StormAPI.
 */
namespace Belsavel.Core.API
{
	public interface IAPIRequestObserver
	{
		void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response);
		void OnAPIRequestError(IAPIRequest request, ResponseMessage response);
	}
}
