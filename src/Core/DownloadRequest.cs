/*
 * One download as an asynchronous request for an asset of type T (an AssetBundle, byte[],
 * Texture2D or AudioClip): a coroutine yields on it until the download is finished, then reads
 * DownloadAsset or Error.
 */
namespace Belsavel.Core
{
	public class DownloadRequest<T> : IAsyncRequest where T : class
	{
		readonly Download _download;

		public DownloadRequest(Download download)
		{
			_download = download;
		}

		public T DownloadAsset { get { return _download.GetAsset<T>(); } }
		public bool IsFinished { get { return _download.IsFinished; } }
		public float Progress { get { return _download.Progress; } }
		public string Error { get { return _download.Error; } }

		public object Current { get { return null; } }
		public bool MoveNext() { return !IsFinished; }
		public void Reset() {}
	}
}
