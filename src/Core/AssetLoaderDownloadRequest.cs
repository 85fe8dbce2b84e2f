/*
 * A load request that follows a bundle download: finished with the download, with its error, and
 * the downloaded bundle as its asset.
 */
using UnityEngine;

namespace Belsavel.Core
{
	public class AssetLoaderDownloadRequest : AssetLoadRequest
	{
		readonly DownloadRequest<AssetBundle> _downloadRequest;

		public AssetLoaderDownloadRequest(DownloadRequest<AssetBundle> downloadRequest)
		{
			_downloadRequest = downloadRequest;
		}

		public override string Error { get { return _downloadRequest.Error; } }
		public override bool IsFinished { get { return _downloadRequest.IsFinished; } }
		public override float Progress { get { return _downloadRequest.Progress; } }

		public override T Asset<T>()
		{
			return _downloadRequest.DownloadAsset as T;
		}
	}
}
