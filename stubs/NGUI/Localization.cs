// Stand-in for NGUI's (2.x) Localization: the scene's language list; choosing a language loads its
// key = value lines and remembers the choice in PlayerPrefs ("Language").
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour {
	static Localization mInstance;

	public TextAsset[] languages;

	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance {
		get { return mInstance; }
	}

	void Awake() {
		mInstance = this;
	}

	// Until one is chosen, the language is the remembered one, else the first of the list.
	public string currentLanguage {
		get {
			if (string.IsNullOrEmpty(mLanguage) && languages != null && languages.Length > 0) {
				string saved = PlayerPrefs.GetString("Language", "");
				if (FindLanguage(saved) == null && languages[0] != null) {
					saved = languages[0].name;
				}
				currentLanguage = saved;
			}
			return mLanguage;
		}
		set {
			if (mLanguage == value) {
				return;
			}
			TextAsset asset = FindLanguage(value);
			if (asset == null) {
				Debug.Log("Localization: no language named " + value);
				return;
			}
			Load(asset);
		}
	}

	TextAsset FindLanguage(string name) {
		if (languages == null || string.IsNullOrEmpty(name)) {
			return null;
		}
		foreach (TextAsset asset in languages) {
			if (asset != null && asset.name == name) {
				return asset;
			}
		}
		return null;
	}

	void Load(TextAsset asset) {
		mDictionary.Clear();
		string text = asset.text ?? "";
		foreach (string raw in text.Split('\n')) {
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("//") || eq <= 0) {
				continue;
			}
			mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
		mLanguage = asset.name;
		PlayerPrefs.SetString("Language", mLanguage);
	}
}
