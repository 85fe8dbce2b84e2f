// Stand-in for the Unity engine's AssetBundle: the bytes of a bundle file; nothing is unpacked.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public readonly byte[] bytes;

		public AssetBundle(byte[] bytes) { this.bytes = bytes; }
	}
}
