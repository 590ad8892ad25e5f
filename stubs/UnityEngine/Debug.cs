// Stand-in for UnityEngine.Debug: prints one line per call to Host.Output.
namespace UnityEngine {
	public static class Debug {
		internal static void Write(string line) {
			string text = line ?? "Null";
			// Newlines become literal \n; Unity keeps multi-line messages intact.
			Host.Output?.Invoke(text.Replace("\r", "").Replace("\n", "\\n"));
		}

		public static void Log(object message) {
			Write(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message) {
			Write("Warning: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message) {
			Write("Error: " + (message == null ? "Null" : message.ToString()));
		}
	}
}
