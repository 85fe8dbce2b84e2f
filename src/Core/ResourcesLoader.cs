/*
 * Loads assets from Resources by path. Resources stay loaded, so nothing is preloaded or unloaded.
 */
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
	public class ResourcesLoader : IAssetLoader
	{
		readonly string _name;

		public ResourcesLoader(string name)
		{
			_name = name;
		}

		public string Name { get { return _name; } }

		public AssetLoadRequest LoadAsset(string assetPath)
		{
			return new AssetLoadRequest(Resources.Load(assetPath));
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
		}
	}
}
