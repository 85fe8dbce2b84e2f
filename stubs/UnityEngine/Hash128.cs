// Stand-in for the Unity engine's Hash128: a 128-bit hash kept as four words.
namespace UnityEngine
{
	public struct Hash128
	{
		public uint u0, u1, u2, u3;
	}
}
