/*
 * A service that is started by Initialize and reports when it is ready or why it failed.
 */
namespace Belsavel.Core.Initialization
{
	public interface IInitializable
	{
		bool IsInitialized { get; }
		bool InitializedFailed { get; }
		string InitializeErrorMessage { get; }
		void Initialize();
	}
}
