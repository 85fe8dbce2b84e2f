/*
 * Small numeric helpers: a tolerance comparison for floats, and a stable hash of a string with a
 * user id that gives every user the same roll for the same key on every run.
 */
using System;
using System.Text;

namespace Belsavel.Core
{
	public static class MathUtils
	{
		public static bool NearlyEqual(float a, float b, float tolerance)
		{
			return Math.Abs(a - b) <= tolerance;
		}

		/// <summary>
		/// FNV-1a over the string's UTF-8 bytes followed by the id's eight bytes.
		/// </summary>
		public static uint ComputeHash(string text, long id)
		{
			uint hash = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes(text ?? string.Empty))
			{
				hash = (hash ^ b) * 16777619;
			}
			for (int shift = 0; shift < 64; shift += 8)
			{
				hash = (hash ^ (byte)(id >> shift)) * 16777619;
			}
			return hash;
		}
	}
}
