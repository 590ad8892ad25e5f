// Stand-in for UnityEngine.Random: draws from a System.Random seeded through Host.Seed.
namespace UnityEngine {
	public static class Random {
		internal static System.Random rng = new System.Random(0);

		// Max is exclusive.
		public static int Range(int min, int max) {
			if (max <= min) {
				return min;
			}
			return rng.Next(min, max);
		}

		// Both ends inclusive.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		public static float value {
			get { return (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1)); }
		}
	}
}
