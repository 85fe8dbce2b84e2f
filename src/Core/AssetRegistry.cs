/*
 * Maps the game's asset keys (such as PIECE_MATCH_2) to the names of the assets that stand for
 * them. Initialize reads the table from the AssetRegistry text resource, a JSON object of
 * key-to-name pairs.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Belsavel.Core
{
	public class AssetRegistry : Singleton<AssetRegistry>
	{
		Dictionary<string, string> _assetNames = new Dictionary<string, string>();

		public void Initialize()
		{
			TextAsset table = Resources.Load<TextAsset>("AssetRegistry");
			if (table == null)
			{
				Debug.LogError("AssetRegistry: the AssetRegistry resource is missing");
				return;
			}
			_assetNames = JsonMapper.ToObject<Dictionary<string, string>>(table.text);
		}

		public string GetAssetName(string key)
		{
			string name;
			return _assetNames.TryGetValue(key, out name) ? name : null;
		}
	}
}
