// Stand-in for the Unity engine's Hash128: a 128-bit hash kept as four words.
namespace UnityEngine
{
	public struct Hash128
	{
		public uint u0, u1, u2, u3;

		public Hash128(uint u0, uint u1, uint u2, uint u3) { this.u0 = u0; this.u1 = u1; this.u2 = u2; this.u3 = u3; }
	}
}
