// Stand-in for UnityEngine.Screen, ScreenOrientation and SystemInfo: a fixed screen size set by
// Host.SetScreen; orientation settings are only stored.
namespace UnityEngine {
	public static class Screen {
		internal static int w = 640;
		internal static int h = 960;

		public static int width {
			get { return w; }
		}

		public static int height {
			get { return h; }
		}

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public enum ScreenOrientation {
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public static class SystemInfo {
		// Fixed so runs repeat; the host may set another.
		public static string deviceUniqueIdentifier { get; set; } = "device-0001";
	}
}
