/*
 * Serves the assets of one source (Resources or a downloaded bundle) by their path inside it.
 */
using System.Collections;

namespace Belsavel.Core
{
	public interface IAssetLoader
	{
		string Name { get; }
		AssetLoadRequest LoadAsset(string assetPath);
		AssetLoadRequest LoadAssetAsync(string assetPath);
		/// <summary>A coroutine that loads the source's assets ahead of their requests.</summary>
		IEnumerator PreloadAssets();
		/// <summary>Unloads the source when it is no longer needed and says whether it did.</summary>
		bool UnloadIfNecessary();
		void Unload();
	}
}
