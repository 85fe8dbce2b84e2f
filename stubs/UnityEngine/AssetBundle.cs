// Stand-in for the Unity engine's AssetBundle. A bundle file here is a zip archive of its assets
// by name: a TextAsset is an entry's bytes, the AssetBundleManifest entry holds one line per
// bundle ("name hash dependency,dependency"), and any other asset type is a blank placeholder
// object named after its entry (missing art).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public readonly byte[] bytes;

		public AssetBundle(byte[] bytes) { this.bytes = bytes; }

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(binary); }

		public T LoadAsset<T>(string name) where T : Object
		{
			using (var archive = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
			{
				ZipArchiveEntry entry = archive.GetEntry(name);
				if (entry == null) return null;
				var data = new MemoryStream();
				using (Stream stream = entry.Open()) stream.CopyTo(data);
				if (typeof(T) == typeof(TextAsset)) return new TextAsset(data.ToArray()) as T;
				if (typeof(T) == typeof(AssetBundleManifest)) return ReadManifest(new StreamReader(new MemoryStream(data.ToArray())).ReadToEnd()) as T;
				EngineLoop.BuildingAsset = true;
				try
				{
					Object placeholder = typeof(T) == typeof(GameObject) ? new GameObject() : (Object)Activator.CreateInstance(typeof(T));
					placeholder.name = Path.GetFileNameWithoutExtension(name);
					return (T)placeholder;
				}
				finally { EngineLoop.BuildingAsset = false; }
			}
		}

		static AssetBundleManifest ReadManifest(string text)
		{
			var manifest = new AssetBundleManifest();
			foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] parts = line.Split(' ');
				manifest.hashes[parts[0]] = Hash128.Parse(parts[1]);
				manifest.dependencies[parts[0]] = parts.Length > 2 ? parts[2].Split(',') : new string[0];
			}
			return manifest;
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
