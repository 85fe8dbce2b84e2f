/*
 * Makes the loader for a downloaded asset bundle: assets are loaded from the bundle by path, and
 * Unload releases the bundle with its loaded objects.
 */
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
	public static class AssetBundleLoaderFactory
	{
		public static IAssetLoader MakeAssetBundleLoader(AssetBundle assetBundle, string name)
		{
			return new AssetBundleLoader(assetBundle, name);
		}

		class AssetBundleLoader : IAssetLoader
		{
			readonly AssetBundle _assetBundle;
			readonly string _name;

			public AssetBundleLoader(AssetBundle assetBundle, string name)
			{
				_assetBundle = assetBundle;
				_name = name;
			}

			public string Name { get { return _name; } }

			public AssetLoadRequest LoadAsset(string assetPath)
			{
				return new AssetLoadRequest(_assetBundle.LoadAsset<Object>(assetPath));
			}

			public AssetLoadRequest LoadAssetAsync(string assetPath)
			{
				return LoadAsset(assetPath);
			}

			public IEnumerator PreloadAssets()
			{
				yield break;
			}

			public bool UnloadIfNecessary()
			{
				return false;
			}

			public void Unload()
			{
				_assetBundle.Unload(true);
			}
		}
	}
}
