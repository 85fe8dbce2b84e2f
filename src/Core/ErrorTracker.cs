/*
 * A model that records why its last action failed; 0 means no error.
 */
namespace Belsavel.ErrorHandling
{
	public interface IErrorTracker
	{
		int ErrorCode();
	}
}
