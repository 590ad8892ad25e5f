using System;
using System.IO;

/// <summary>
/// The start: builds the game's scene, runs it and reads typed commands from standard input, one a line.
/// Options: --prefs FILE, --seed N, --scene NAME.
/// </summary>
public static class Program {

	public static int Main(string[] args) {
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cat-puzzle", "PlayerPrefs.txt");
		int seed = 1;
		string scene = Scenes.Main;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			case "--prefs": prefs = args[i + 1]; break;
			case "--seed": seed = int.Parse(args[i + 1]); break;
			case "--scene": scene = args[i + 1]; break;
			default:
				Console.Error.WriteLine("usage: Start [--prefs FILE] [--seed N] [--scene NAME]");
				return 2;
			}
		}
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
		Runner runner = new Runner(prefs, seed, scene);
		string line;
		while (!runner.isQuit && (line = Console.ReadLine()) != null) {
			runner.Execute(line);
		}
		return 0;
	}
}
