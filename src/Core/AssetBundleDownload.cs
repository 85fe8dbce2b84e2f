/*
 * Download whose WWW request goes through Unity's cache, keyed either by an integer version or,
 * with the Hash128 constructor, by a bundle hash; kNoVersion marks the hash case.
 */
using UnityEngine;

namespace Belsavel.Core
{
	public class AssetBundleDownload : Download
	{
		const int kDefaultVersion = 1;
		const int kNoVersion = -1;

		int _version;
		Hash128 _hash;

		public AssetBundleDownload(string url, int version = kDefaultVersion) : base(url)
		{
			_version = version;
		}

		public AssetBundleDownload(string url, Hash128 hash) : base(url)
		{
			_version = kNoVersion;
			_hash = hash;
		}

		protected override WWW CreateRequest(string url)
		{
			if (_version == kNoVersion)
			{
				return WWW.LoadFromCacheOrDownload(url, _hash);
			}
			return WWW.LoadFromCacheOrDownload(url, _version);
		}
	}
}
