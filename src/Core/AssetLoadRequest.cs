/*
 * The result of one asset load: finished at once when the object is given, otherwise the loader
 * finishes it later through Complete.
 */
using UnityEngine;

namespace Belsavel.Core
{
	public class AssetLoadRequest : IAsyncRequest
	{
		object _asset;
		bool _finished;

		public AssetLoadRequest()
		{
		}

		public AssetLoadRequest(object asset)
		{
			Complete(asset);
		}

		public void Complete(object asset)
		{
			_asset = asset;
			_finished = true;
		}

		public virtual string Error { get { return null; } }
		public virtual bool IsFinished { get { return _finished; } }
		public virtual float Progress { get { return _finished ? 1.0f : 0.0f; } }

		public virtual T Asset<T>() where T : class
		{
			return _asset as T;
		}

		public object Current { get { return null; } }
		public bool MoveNext() { return !IsFinished; }
		public void Reset() {}
	}
}
