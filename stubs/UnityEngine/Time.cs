// Stand-in for UnityEngine.Time: fixed frames of Host.FrameTime seconds of game time.
namespace UnityEngine {
	public static class Time {
		internal static double now;
		internal static int frame;

		public static float deltaTime {
			get { return Host.FrameTime; }
		}

		public static float time {
			get { return (float)now; }
		}
	}
}
