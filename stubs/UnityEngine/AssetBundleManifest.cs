// Stand-in for the Unity engine's AssetBundleManifest: each bundle's dependencies and hash, held
// in the two tables (stand-in only) that the build of the bundles fills.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AssetBundleManifest : Object
	{
		public Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();
		public Dictionary<string, Hash128> hashes = new Dictionary<string, Hash128>();

		public string[] GetAllDependencies(string assetBundleName)
		{
			return dependencies.TryGetValue(assetBundleName, out string[] found) ? found : new string[0];
		}

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			return hashes.TryGetValue(assetBundleName, out Hash128 found) ? found : new Hash128();
		}
	}
}
