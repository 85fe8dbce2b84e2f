/*
 * Starts asset bundle downloads from the content location (contentUrl, a setting) and remembers
 * which bundles, by file name and hash, have been downloaded.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Belsavel.Core
{
	public class DownloadManager : Singleton<DownloadManager>
	{
		/// <summary>
		/// Trailing slashes are trimmed before joining, so "cdn/" and "cdn" both give
		/// "cdn/a.bundle" for url "a.bundle".
		/// </summary>
		public string contentUrl = "";

		/// <summary>
		/// Keyed by the bundle's file name alone; a later successful download of the same name
		/// overwrites the stored hash.
		/// </summary>
		readonly Dictionary<string, Hash128> _downloadedBundles = new Dictionary<string, Hash128>();

		public DownloadRequest<AssetBundle> DownloadAssetBundle(string url, int version)
		{
			// The version is not recorded; this bundle's entry gets a default-constructed Hash128
			// instead.
			return StartDownload(url, new AssetBundleDownload(ContentUrl(url), version), new Hash128());
		}

		public DownloadRequest<AssetBundle> DownloadAssetBundle(string url, Hash128 hash)
		{
			return StartDownload(url, new AssetBundleDownload(ContentUrl(url), hash), hash);
		}

		public bool IsAssetBundleDownloaded(string assetBundleName, Hash128 hash)
		{
			Hash128 downloadedHash;
			// True only after a successful download under this name whose recorded hash equals the
			// given one.
			return _downloadedBundles.TryGetValue(assetBundleName, out downloadedHash) && downloadedHash.Equals(hash);
		}

		string ContentUrl(string url)
		{
			return contentUrl.TrimEnd('/') + "/" + url;
		}

		DownloadRequest<AssetBundle> StartDownload(string url, AssetBundleDownload download, Hash128 hash)
		{
			download.StartRequest();
			// The record key is only the file-name part of url, so "bundles/ui/menu" becomes
			// "menu", and a null url gives "".
			StartCoroutine(RecordWhenDownloaded(Path.GetFileName(url ?? ""), download, hash));
			return new DownloadRequest<AssetBundle>(download);
		}

		IEnumerator RecordWhenDownloaded(string assetBundleName, Download download, Hash128 hash)
		{
			// Waits until the download finishes; a failed download leaves any earlier record
			// untouched.
			yield return download;
			if (download.Error == null)
			{
				_downloadedBundles[assetBundleName] = hash;
			}
		}
	}
}
