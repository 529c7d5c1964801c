// Stand-in for UnityEngine's Random (engine stand-in): Range, as src/ calls it.
namespace UnityEngine
{
	public static class Random
	{
		// Both ends included.
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)System.Random.Shared.NextDouble() * (maxInclusive - minInclusive);

		// The maximum is excluded; an empty range gives the minimum.
		public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : System.Random.Shared.Next(minInclusive, maxExclusive);
	}
}
