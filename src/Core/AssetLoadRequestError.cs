/*
 * A load request that failed before it started: finished, with the error and no asset.
 */
namespace Belsavel.Core
{
	public class AssetLoadRequestError : AssetLoadRequest
	{
		string _error;

		public AssetLoadRequestError(string error) : base(null)
		{
			_error = error;
		}

		public override string Error { get { return _error; } }
	}
}
