// Stand-in for the Unity engine's Hash128: a 128-bit hash kept as four words.
using System;

namespace UnityEngine
{
	public struct Hash128
	{
		public uint u0, u1, u2, u3;

		public Hash128(uint u0, uint u1, uint u2, uint u3) { this.u0 = u0; this.u1 = u1; this.u2 = u2; this.u3 = u3; }

		/// <summary>Reads 32 hex digits, four words in order.</summary>
		public static Hash128 Parse(string hashString)
		{
			string hex = hashString.PadLeft(32, '0');
			Func<int, uint> word = i => Convert.ToUInt32(hex.Substring(i * 8, 8), 16);
			return new Hash128(word(0), word(1), word(2), word(3));
		}
	}
}
