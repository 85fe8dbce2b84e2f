// Stand-in for the Unity engine's TextAsset: the bytes of a resource file.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		public TextAsset(byte[] bytes) { _bytes = bytes; }
		public TextAsset(string text) { _bytes = System.Text.Encoding.UTF8.GetBytes(text); }

		public byte[] bytes { get { return _bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(_bytes); } }
	}
}
