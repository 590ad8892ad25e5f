// Stand-in for UnityEngine.Application: LoadLevel rebuilds the scene at the end of the frame
// through Host.SceneLoader; OpenURL is printed and Quit is recorded on the Host.
namespace UnityEngine {
	public static class Application {
		internal static string pendingLevel;

		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) {
			pendingLevel = name;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static void Quit() {
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}
}
