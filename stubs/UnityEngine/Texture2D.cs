// Stand-in for the Unity engine's Texture2D: holds the encoded image bytes it was given.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public byte[] encoded;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data) { encoded = data; return data != null && data.Length > 0; }
	}
}
