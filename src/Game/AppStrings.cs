/*
 * The app's texts by key, read from the AppStrings resource, a JSON object of key-to-text pairs. A
 * key without a text reads as the key itself.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class AppStrings : Singleton<AppStrings>
    {
        Dictionary<string, string> _strings;

        public string StringForKey(string key)
        {
            if (_strings == null)
            {
                TextAsset table = Resources.Load<TextAsset>("AppStrings");
                _strings = table != null ? JsonMapper.ToObject<Dictionary<string, string>>(table.text) : new Dictionary<string, string>();
            }
            string text;
            return _strings.TryGetValue(key, out text) ? text : key;
        }
    }
}
