// Stand-in for UnityEngine.Random (Unity engine): random numbers from one shared System.Random (seeded afresh by
// Engine.Reset, so that a test's run is repeatable).
namespace UnityEngine
{
	public static class Random
	{
		internal static System.Random rng = new System.Random();

		// max is exclusive for ints
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
