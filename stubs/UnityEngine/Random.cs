// Stand-in for the Unity engine's Random: min inclusive, max exclusive for ints, inclusive for floats.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _random = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
		public static float value { get { return (float)_random.NextDouble(); } }
		public static void InitState(int seed) { _random = new System.Random(seed); }
	}
}
