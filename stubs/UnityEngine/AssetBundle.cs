// Stand-in for the Unity engine's AssetBundle. A bundle file here is a zip archive of its assets
// by name: a TextAsset is an entry's bytes, the AssetBundleManifest entry holds one line per
// bundle ("name hash dependency,dependency"), and any other asset type is a blank placeholder
// object named after its entry (missing art). Loaded as Object, an entry's type follows its
// extension (.prefab, .mat; anything else is text).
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
				Type type = typeof(T) != typeof(Object) ? typeof(T) : TypeForExtension(Path.GetExtension(name));
				if (type == typeof(TextAsset)) return new TextAsset(data.ToArray()) as T;
				if (type == typeof(AssetBundleManifest)) return ReadManifest(new StreamReader(new MemoryStream(data.ToArray())).ReadToEnd()) as T;
				EngineLoop.BuildingAsset = true;
				try
				{
					Object placeholder = type == typeof(GameObject) ? new GameObject() : (Object)Activator.CreateInstance(type);
					placeholder.name = Path.GetFileNameWithoutExtension(name);
					return (T)placeholder;
				}
				finally { EngineLoop.BuildingAsset = false; }
			}
		}

		static Type TypeForExtension(string extension)
		{
			switch (extension)
			{
				case ".prefab": return typeof(GameObject);
				case ".mat": return typeof(Material);
				default: return typeof(TextAsset);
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
