/*
 * AssetManifest variant whose merge ignores md5: it copies the server table, then every client
 * entry overwrites the server entry with the same key.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Belsavel.Core
{
	public class AssetManifestEditor : AssetManifest
	{
		public AssetManifestEditor(AssetBundleManifest bundleManifest) : base(bundleManifest) {}

		public override void UpdateLocationManifest(Dictionary<string, AssetMetaInfoMessage> serverManifest, Dictionary<string, AssetMetaInfoMessage> clientManifest)
		{
			_locationManifest = new Dictionary<string, AssetMetaInfoMessage>(serverManifest);
			foreach (var k in clientManifest.Keys)
			{
				_locationManifest[k] = clientManifest[k];
			}
			CreateBundleLocationDictionary();
		}
	}
}
