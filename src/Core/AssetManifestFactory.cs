/*
 * Builds the AssetManifest that AssetManager uses, with no location table yet.
 */
using UnityEngine;

namespace Belsavel.Core
{
	public static class AssetManifestFactory
	{
		public static AssetManifest MakeAssetManifest(AssetBundleManifest bundleManifest)
		{
			return new AssetManifest(bundleManifest);
		}
	}
}
