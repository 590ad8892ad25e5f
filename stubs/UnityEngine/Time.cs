// Stand-in for UnityEngine.Time: fixed frames of Host.FrameTime seconds of game time.
namespace UnityEngine {
	public static class Time {
		internal static double now;
		internal static int frame;

		public static float deltaTime {
			get { return timeScale == 0f ? 0f : Host.FrameTime * timeScale; }
		}

		public static float time {
			get { return (float)now; }
		}

		public static float timeScale { get; set; } = 1f;

		public static int frameCount {
			get { return frame; }
		}

		public static float realtimeSinceStartup {
			get { return (float)now; }
		}
	}
}
