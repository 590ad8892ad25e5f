// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: the touches and keys the Host
// fed for the current frame only.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static List<Touch> nextTouches = new List<Touch>();
		internal static HashSet<KeyCode> nextDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> nextUp = new HashSet<KeyCode>();

		public static int touchCount {
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key);
		}

		// Frame start: what was fed becomes current; a key down now is up next frame.
		internal static void BeginFrame() {
			touches = nextTouches;
			nextTouches = new List<Touch>();
			down = nextDown;
			up = nextUp;
			nextDown = new HashSet<KeyCode>();
			// Fed keys come up one frame later by themselves, while Unity reports up only when the
			// key is really released.
			nextUp = new HashSet<KeyCode>(down);
		}

		internal static void EndFrame() {
			// Touches last one frame and never reach later phases, unlike Unity, where a held
			// touch persists until lifted.
			touches = new List<Touch>();
			down = new HashSet<KeyCode>();
			up = new HashSet<KeyCode>();
		}

		internal static void Clear() {
			EndFrame();
			nextTouches = new List<Touch>();
			nextDown = new HashSet<KeyCode>();
			nextUp = new HashSet<KeyCode>();
		}
	}

	public struct Touch {
		internal TouchPhase touchPhase;
		internal Vector2 touchPosition;

		public TouchPhase phase {
			get { return touchPhase; }
		}

		public Vector2 position {
			get { return touchPosition; }
		}
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Menu = 319
	}
}
