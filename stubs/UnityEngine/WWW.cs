// Stand-in for the Unity engine's WWW: reads a local file (a path or a file:// URL) at once, like
// the stand-in's other operations; error holds the failure. Nothing is fetched over a network,
// and the cache is the file itself.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly byte[] _bytes;
		readonly string _error;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
			try { _bytes = File.ReadAllBytes(path); }
			catch (Exception e) { _error = e.Message; }
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }

		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return _error; } }
		public byte[] bytes { get { return _bytes; } }
		public AssetBundle assetBundle { get { return bytes == null ? null : new AssetBundle(bytes); } }
		public Texture2D textureNonReadable
		{
			get
			{
				if (bytes == null) return null;
				var texture = new Texture2D(0, 0);
				texture.LoadImage(bytes);
				return texture;
			}
		}
		public AudioClip audioClip { get { return bytes == null ? null : new AudioClip(); } }

		public void Dispose() { }
	}
}
