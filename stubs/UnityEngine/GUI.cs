// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle, TextAnchor):
// draws nothing; GUILayout.Button records its label for the Host and returns true only for the
// label Host.PressGui asked for.
namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin { get; set; } = new GUISkin();
	}

	public class GUISkin {
		public GUIStyle label { get; set; } = new GUIStyle();
	}

	public class GUIStyle {
		public TextAnchor alignment { get; set; }
	}

	public enum TextAnchor {
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public sealed class GUILayoutOption {
	}

	public static class GUILayout {
		internal static string pressed;

		public static bool Button(string text, params GUILayoutOption[] options) {
			Host.GuiButtons.Add(text);
			if (pressed != null && pressed == text) {
				pressed = null;
				return true;
			}
			return false;
		}
	}
}
