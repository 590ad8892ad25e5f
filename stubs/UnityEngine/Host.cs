// The start's handle on the engine stand-in (not a Unity type): runs frames, feeds input,
// registers resources and collects what the game printed and drew.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 1f / 30f;
		public static Action<string> Output = Console.WriteLine;
		public static Action<string> SceneLoader;
		public static bool QuitRequested;
		public static List<string> GuiButtons = new List<string>();

		public static string PrefsFile {
			get { return PlayerPrefs.file; }
			set { PlayerPrefs.Load(value); }
		}

		public static void Reset() {
			Engine.Reset();
			Input.Clear();
			Resources.assets.Clear();
			Time.now = 0;
			Time.frame = 0;
			Application.pendingLevel = null;
			Application.loadedLevelName = "";
			GUILayout.pressed = null;
			QuitRequested = false;
			GuiButtons.Clear();
		}

		public static void Seed(int seed) {
			Random.rng = new System.Random(seed);
		}

		public static void SetScreen(int width, int height) {
			Screen.w = width;
			Screen.h = height;
		}

		// The asset becomes a prefab outside the scene: never updated, not found by GameObject.Find.
		public static void RegisterResource(string path, Object asset) {
			Resources.assets[path] = asset;
			Engine.MakeAsset(asset);
		}

		public static void Frame() {
			Engine.Frame();
		}

		public static void Run(float seconds) {
			if (seconds <= 0f) {
				return;
			}
			double target = Time.now + seconds;
			do {
				Engine.Frame();
			} while (Time.now < target - 1e-6 && !QuitRequested);
		}

		public static void Touch(Vector2 screenPoint) {
			Touch t = new Touch();
			t.touchPhase = TouchPhase.Began;
			t.touchPosition = screenPoint;
			Input.nextTouches.Add(t);
		}

		public static void Key(KeyCode key) {
			Input.nextDown.Add(key);
		}

		public static void ApplicationPause(bool paused) {
			Engine.ApplicationPause(paused);
		}

		public static bool PressGui(string label) {
			GUILayout.pressed = label;
			Engine.GuiPass();
			GUILayout.pressed = null;
			return GuiButtons.Contains(label);
		}

		public static IEnumerable<GameObject> Roots() {
			return Engine.Roots();
		}
	}
}
