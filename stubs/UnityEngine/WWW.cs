// Stand-in for the Unity engine's WWW: reads a local file (a path or a file:// URL) or sends an
// HTTP request (a POST when given data) at once, like the stand-in's other operations; error holds
// the failure. The cache is the file itself.
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly byte[] _bytes;
		readonly string _error;

		static readonly HttpClient _client = new HttpClient();

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
				{
					var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (postData != null) request.Content = new ByteArrayContent(postData);
					HttpResponseMessage response = _client.Send(request);
					if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
					else _bytes = response.Content.ReadAsByteArrayAsync().Result;
				}
				else _bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
			}
			catch (Exception e) { _error = e.Message; }
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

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
