/*
 * Holds the tables that map asset keys and bundle names to where they live, alongside Unity's
 * bundle dependency manifest. UpdateLocationManifest merges a server and a client table and
 * rebuilds the bundle-to-location map that AssetBundleLocationForAssetBundleName reads. Dependency
 * and hash lookups go straight to the AssetBundleManifest and fall back to empty results when
 * there is none.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

namespace Belsavel.Core
{
	public class AssetManifest
	{
		protected AssetBundleManifest _dependencyManifest;
		protected Dictionary<string, AssetMetaInfoMessage> _locationManifest;
		protected Dictionary<string, string> _bundleLocationMap;

		public AssetManifest(AssetBundleManifest manifest, Dictionary<string, AssetMetaInfoMessage> assetLocationManifest = null)
		{
			_dependencyManifest = manifest;
			_locationManifest = assetLocationManifest;
			CreateBundleLocationDictionary();
		}

		/// <summary>
		/// Starts from a copy of the client table. For each server key, the client entry is kept
		/// only when both md5 arrays are present and byte-equal; otherwise the server entry wins.
		/// Example: client has x with md5 A, server has x with md5 B plus y, so the result holds
		/// server x, server y and client-only keys unchanged.
		/// </summary>
		public virtual void UpdateLocationManifest(Dictionary<string, AssetMetaInfoMessage> serverManifest, Dictionary<string, AssetMetaInfoMessage> clientManifest)
		{
			_locationManifest = new Dictionary<string, AssetMetaInfoMessage>(clientManifest);

			foreach (string k in serverManifest.Keys)
			{
				if (clientManifest.ContainsKey(k))
				{
					AssetMetaInfoMessage clientMetaInfo =	clientManifest[k];
					AssetMetaInfoMessage serverMetaInfo =	serverManifest[k];

					if(clientMetaInfo.md5 != null && serverMetaInfo.md5 != null && clientMetaInfo.md5.SequenceEqual(serverMetaInfo.md5))
					{
						_locationManifest[k] = clientMetaInfo;
						continue;
					}

					_locationManifest[k] = serverMetaInfo;
					continue;
				}

				_locationManifest[k] = serverManifest[k];
			}

			CreateBundleLocationDictionary();
		}

		/// <summary>
		/// When several assets share a bundle name, the last entry enumerated sets that bundle's
		/// location.
		/// </summary>
		protected void CreateBundleLocationDictionary()
		{
			_bundleLocationMap = new Dictionary<string, string>();
			if (_locationManifest == null)
			{
				return;
			}
			foreach (KeyValuePair<string, AssetMetaInfoMessage> kvp in _locationManifest)
			{
				AssetMetaInfoMessage info = kvp.Value;
				_bundleLocationMap[info.bundleName] = info.bundleLocation;
			}
		}

		public string[] AssetBundleDependencies(string assetBundleName)
		{
			if (_dependencyManifest == null)
			{
				return new string[0];
			}
			return _dependencyManifest.GetAllDependencies(assetBundleName);
		}

		public Hash128 AssetBundleHash(string assetBundleName)
		{
			if (_dependencyManifest == null)
			{
				return new Hash128(0,0,0,0);
			}
			return _dependencyManifest.GetAssetBundleHash(assetBundleName);
		}

		public AssetMetaInfoMessage AssetMetaInfoForAssetKey(string assetKey)
		{
			// Empty keys, keys missing from the table and a table not yet merged in return null.
			if (!String.IsNullOrEmpty(assetKey) && _locationManifest != null && _locationManifest.ContainsKey(assetKey))
			{
				return _locationManifest[assetKey];
			}
			return null;
		}

		public string AssetBundleLocationForAssetBundleName(string assetBundleName)
		{
			if (!String.IsNullOrEmpty(assetBundleName) && _bundleLocationMap.ContainsKey(assetBundleName))
			{
				return _bundleLocationMap[assetBundleName];
			}
			return null;
		}
	}
}
