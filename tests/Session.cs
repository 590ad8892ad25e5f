using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;

/// <summary>
/// Runs of the start for a test: each Run launches the start with its own PlayerPrefs file, types the
/// commands, quits, and keeps what it printed. Runs of one session share the PlayerPrefs file, as
/// starts of the game on one device do.
/// </summary>
public sealed class Session : IDisposable {

	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
	public string Output = string.Empty;
	public int Seed = 1;
	public string Scene = Scenes.Main;
	/// <summary>Environment variables the start runs with (GAME_SERVER_URL, GAME_FB_DATA).</summary>
	public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

	/// <summary>A session whose PlayerPrefs hold the given key, value pairs.</summary>
	public Session(params string[] prefs) {
		Dictionary<string, string> values = new Dictionary<string, string>();
		for (int i = 0; i + 1 < prefs.Length; i += 2) {
			values[prefs[i]] = prefs[i + 1];
		}
		File.WriteAllText(PrefsFile, JsonSerializer.Serialize(values));
	}

	/// <summary>
	/// Starts the game, carries out the commands (each part a command or an array of them) and quits;
	/// returns what the `show`s printed.
	/// </summary>
	public List<string> Run(params object[] parts) {
		IEnumerable<string> commands = parts.SelectMany(part => part as string[] ?? new[] { (string)part });
		ProcessStartInfo info = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Start.dll"), "--prefs", PrefsFile, "--seed", Seed.ToString(), "--scene", Scene }) {
			info.ArgumentList.Add(arg);
		}
		foreach (KeyValuePair<string, string> variable in Environment) {
			info.Environment[variable.Key] = variable.Value;
		}
		using (Process start = Process.Start(info)) {
			foreach (string command in commands) {
				start.StandardInput.WriteLine(command);
			}
			start.StandardInput.WriteLine("quit");
			start.StandardInput.Close();
			Output = start.StandardOutput.ReadToEnd();
			start.WaitForExit();
		}
		return Shows(Output);
	}

	/// <summary>The blocks that `show` printed, in order.</summary>
	public static List<string> Shows(string output) {
		return output.Split(Runner.ShowBegin).Skip(1).Select(block => block.Split(Runner.ShowEnd)[0].Trim('\n')).ToList();
	}

	public string Pref(string key) {
		Dictionary<string, string> values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PrefsFile));
		string value;
		return values.TryGetValue(key, out value) ? value : null;
	}

	public void Dispose() {
		File.Delete(PrefsFile);
	}
}
