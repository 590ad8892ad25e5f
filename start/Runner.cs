using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the scene and carries out the start's commands: wait, click, tap, key, pause, resume, reward, offer, gui, show,
/// quit.
/// </summary>
public class Runner {

	public const string ShowBegin = "--- show ---\n";
	public const string ShowEnd = "\n--- end ---";

	public bool isQuit { get { return Host.QuitRequested; } }

	public Runner(string prefsFile, int seed, string scene) {
		Host.Reset();
		Host.PrefsFile = prefsFile;
		Host.Seed(seed);
		Host.SetScreen(Scenes.ScreenWidth, Scenes.ScreenHeight);
		Host.SceneLoader = Scenes.Load;
		Scenes.Load(scene);
		Host.Frame();
	}

	/// <summary>Carries out one command line; returns what it printed for `show`, else an empty string.</summary>
	public string Execute(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return string.Empty;
		}
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0]) {
		case "wait":
			Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "click":
			Click(arg);
			break;
		case "tap":
			string[] cell = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Tap(int.Parse(cell[0]), int.Parse(cell[1]));
			break;
		case "key":
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			Host.Frame();
			Host.Frame();
			break;
		case "pause":
			Host.ApplicationPause(true);
			Host.Frame();
			break;
		case "resume":
			Host.ApplicationPause(false);
			Host.Frame();
			break;
		case "reward":
		case "offer":
			// What the ad service sends while its content is up: a reward, or a product offered for sale.
			string[] item = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words[0] == "reward") {
				PlayHaven.PlayHavenManager.instance.GiveReward(item[0], int.Parse(item[1]));
			} else {
				PlayHaven.PlayHavenManager.instance.PresentPurchase(item[0], int.Parse(item[1]));
			}
			Host.Frame();
			break;
		case "gui":
			if (!Host.PressGui(arg)) {
				Host.Output("no GUI button " + arg);
			}
			Host.Frame();
			break;
		case "show":
			string shown = Show();
			Host.Output(ShowBegin + shown + ShowEnd);
			return shown;
		case "quit":
			Host.QuitRequested = true;
			break;
		default:
			Host.Output("unknown command " + words[0]);
			break;
		}
		return string.Empty;
	}

	/// <summary>What NGUI's UICamera does for a tap on the object: OnPress(true), OnPress(false), OnClick.</summary>
	public void Click(string path) {
		GameObject target = Find(path);
		if (target == null) {
			Host.Output("nothing active named " + path);
			return;
		}
		Collider collider = target.GetComponent<Collider>();
		if (collider == null || !collider.enabled) {
			Host.Output(path + " takes no click");
			return;
		}
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Frame();
	}

	/// <summary>A touch on the board cat in that cell, fed to Input for one frame.</summary>
	public void Tap(int row, int column) {
		GameObject cat = BoardCat(row, column);
		if (cat == null) {
			Host.Output("no cat at " + row + " " + column);
			return;
		}
		Vector3 point = Camera.main.WorldToScreenPoint(cat.transform.position);
		Host.Touch(new Vector2(point.x, point.y));
		Host.Frame();
	}

	/// <summary>The active object with that name, or whose path from a root ends with that path.</summary>
	public static GameObject Find(string path) {
		foreach (GameObject go in ActiveObjects()) {
			if (go.name == path || PathOf(go).EndsWith("/" + path) || PathOf(go) == path) {
				return go;
			}
		}
		return null;
	}

	public static GameObject BoardCat(int row, int column) {
		GameObject board = GameObject.Find("Board");
		if (board == null) {
			return null;
		}
		// The hand cat is named "[row,col]" after a swap, a board cat "[row,col] Type".
		string prefix = "[" + row + "," + column + "] ";
		foreach (GameObject go in ActiveObjects()) {
			if (go.name.StartsWith(prefix) && go.GetComponent<GemController>() != null) {
				return go;
			}
		}
		return null;
	}

	public static IEnumerable<GameObject> ActiveObjects() {
		foreach (GameObject root in Host.Roots().ToList()) {
			foreach (GameObject go in Walk(root)) {
				yield return go;
			}
		}
	}

	static IEnumerable<GameObject> Walk(GameObject go) {
		if (go == null || !go.activeInHierarchy) {
			yield break;
		}
		yield return go;
		foreach (Transform child in go.transform) {
			foreach (GameObject inner in Walk(child.gameObject)) {
				yield return inner;
			}
		}
	}

	public static string PathOf(GameObject go) {
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			path = t.name + "/" + path;
		}
		return path;
	}

	/// <summary>
	/// What a player would see: each active panel under the UI root with the text of its active labels, the
	/// board and the hand cat while the board is shown, the OnGUI buttons.
	/// </summary>
	public static string Show() {
		StringBuilder text = new StringBuilder();
		GameObject ui = GameObject.Find(Scenes.UiRootName);
		if (ui != null) {
			foreach (Transform panel in ui.transform) {
				if (!panel.gameObject.activeInHierarchy || SlidOut(panel)) {
					continue;
				}
				text.Append("[").Append(panel.name).Append("]\n");
				HeartNode[] hearts = panel.gameObject.GetComponentsInChildren<HeartNode>(false);
				if (hearts.Length > 0) {
					text.Append("  hearts: ").Append(hearts.Count(h => h.heart_on.activeSelf)).Append("/").Append(hearts.Length).Append("\n");
				}
				AppendLabels(text, panel.gameObject);
			}
		}
		GameObject board = GameObject.Find("Board");
		if (board != null && GemStatic.boardController != null && board.transform.position.y > -1000 && board.GetComponentsInChildren<GemController>(false).Length > 0) {
			text.Append("[Board]\n");
			for (int row = 0; row < 7; row++) {
				text.Append("  ");
				for (int column = 0; column < 7; column++) {
					GameObject cat = BoardCat(row, column);
					text.Append(cat == null ? "." : CatLetter(cat.GetComponent<GemController>().myGem)).Append(column < 6 ? " " : "\n");
				}
			}
			Gem hand = GemStatic.player == null ? null : (Gem)typeof(Player).GetField("playerGem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GemStatic.player);
			if (hand != null && hand.gameObject != null) {
				text.Append("  hand: ").Append(CatLetter(hand)).Append("\n");
			}
			foreach (BlockController block in board.GetComponentsInChildren<BlockController>(false)) {
				if (block.hintObject != null && block.hintObject.activeSelf) {
					text.Append("  hint: ").Append(block.myBlock.x).Append(" ").Append(block.myBlock.y).Append("\n");
				}
			}
			// The labels beside the board (the friends' ladder).
			AppendLabels(text, board.transform.parent.gameObject);
		}
		TutorialController tutorial = GemStatic.gameController == null || GemStatic.gameController.tutorialPanel == null ? null : GemStatic.gameController.tutorialPanel.GetComponent<TutorialController>();
		if (tutorial != null && tutorial.gameObject.activeInHierarchy && tutorial.catGroup.transform.Find("00") != null) {
			text.Append("[Tutorial]\n").Append(TutorialGrid(tutorial.catGroup));
		}
		Host.PressGui(null);
		if (Host.GuiButtons.Count > 0) {
			text.Append("[GUI]\n");
			foreach (string label in Host.GuiButtons) {
				text.Append("  ").Append(label).Append("\n");
			}
		}
		return text.ToString().TrimEnd('\n');
	}

	/// <summary>The text of each active label under the object, a line each.</summary>
	static void AppendLabels(StringBuilder text, GameObject root) {
		foreach (GameObject go in Walk(root)) {
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text)) {
				text.Append("  ").Append(go.name).Append(": ").Append(label.text.Replace("\n", " | ")).Append("\n");
			}
		}
	}

	/// <summary>The tutorial's cats, named by their row and column ("h" the hand), as a grid of letters.</summary>
	static string TutorialGrid(GameObject catGroup) {
		string[,] cells = new string[7, 7];
		string hand = null;
		foreach (Transform child in catGroup.transform) {
			TutorialGem cat = child.GetComponent<TutorialGem>();
			if (cat == null) {
				continue;
			}
			FieldInfo index = typeof(TutorialGem).GetField("catIndex", BindingFlags.NonPublic | BindingFlags.Instance);
			FieldInfo special = typeof(TutorialGem).GetField("isSpacial", BindingFlags.NonPublic | BindingFlags.Instance);
			string letter = "RBGWY".Substring((int)index.GetValue(cat), 1);
			if ((bool)special.GetValue(cat)) {
				string clip = child.GetComponent<tk2dSpriteAnimator>().CurrentClipName;
				letter = clip != null && clip.Contains("_bomb") ? letter.ToLower() : "C";
			}
			string name = child.name;
			if (name == "h") {
				hand = letter;
			} else if (name.Length == 2 && char.IsDigit(name[0]) && char.IsDigit(name[1]) && name[0] < '7' && name[1] < '7') {
				int row = name[0] - '0', column = name[1] - '0';
				cells[row, column] = cells[row, column] == null ? letter : "*";
			}
		}
		StringBuilder text = new StringBuilder();
		for (int row = 0; row < 7; row++) {
			text.Append("  ");
			for (int column = 0; column < 7; column++) {
				text.Append(cells[row, column] ?? ".").Append(column < 6 ? " " : "\n");
			}
		}
		if (hand != null) {
			text.Append("  hand: ").Append(hand).Append("\n");
		}
		return text.ToString();
	}

	/// <summary>A sliding panel left active at its hidden place (AnimationPanel.isCanDisable off): out of sight.</summary>
	static bool SlidOut(Transform panel) {
		AnimationPanel slide = panel.GetComponent<AnimationPanel>();
		return slide != null && !slide.isShow && panel.localPosition.x == slide.hideX && panel.localPosition.y == slide.hideY;
	}

	/// <summary>A letter for a cat: G B R W Y for the colours, lower case for a bomb, C for the colour cat.</summary>
	static string CatLetter(Gem gem) {
		if (gem == null || gem.type == null) {
			return "?";
		}
		if (gem.type.Contains("Color")) {
			return "C";
		}
		string letter = gem.type.Substring(0, 1);
		return gem.isSpacial ? letter.ToLower() : letter;
	}
}
