// Stand-in for NGUI's (2.x) Localization: the scene's language list; the chosen language is
// remembered in PlayerPrefs ("Language").
using UnityEngine;

public class Localization : MonoBehaviour {
	static Localization mInstance;

	public TextAsset[] languages;

	string mLanguage;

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
		mLanguage = asset.name;
		PlayerPrefs.SetString("Language", mLanguage);
	}
}
