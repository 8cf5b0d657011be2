// Stand-in for the game engine's random numbers (UnityEngine.Random): the engine can't be had here.
// One seeded generator, so that a run repeats exactly; InitState sets the seed.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// Whole numbers: min inclusive, max exclusive (min when max <= min).
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		// Floats: both ends inclusive.
		public static float Range(float min, float max) => min + (max - min) * value;

		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = insideUnitSphere; while (v.sqrMagnitude < 1e-6f);
				return v.normalized;
			}
		}

		// A uniformly distributed rotation (Shoemake's method).
		public static Quaternion rotation
		{
			get
			{
				double u1 = rng.NextDouble(), u2 = rng.NextDouble() * 2 * System.Math.PI, u3 = rng.NextDouble() * 2 * System.Math.PI;
				double s1 = System.Math.Sqrt(1 - u1), s2 = System.Math.Sqrt(u1);
				return new Quaternion((float)(s1 * System.Math.Sin(u2)), (float)(s1 * System.Math.Cos(u2)),
					(float)(s2 * System.Math.Sin(u3)), (float)(s2 * System.Math.Cos(u3)));
			}
		}
	}
}
