// Stand-in for UnityEngine.Mathf: float math helpers.
using System;

namespace UnityEngine {
	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static int Abs(int value) {
			return Math.Abs(value);
		}

		public static float Ceil(float f) {
			return (float)Math.Ceiling(f);
		}

		public static int CeilToInt(float f) {
			return (int)Math.Ceiling(f);
		}

		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}

		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}

		public static float Max(float a, float b) {
			return a > b ? a : b;
		}

		public static float Pow(float f, float p) {
			return (float)Math.Pow(f, p);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : (value > max ? max : value);
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0f, 1f);
		}
	}
}
