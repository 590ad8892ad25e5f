// Stand-ins for UnityEngine's asset types (Texture, Texture2D, AudioClip, TextAsset, Shader):
// named placeholders with no pixels or samples.
namespace UnityEngine {
	public class Texture : Object {
		public Texture() {
		}
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}

	public class AudioClip : Object {
		public AudioClip() {
		}
	}

	public class TextAsset : Object {
		string content;

		public TextAsset(string text) {
			content = text ?? "";
		}

		public TextAsset(string name, string text) : this(text) {
			this.name = name;
		}

		public string text {
			get { return content; }
		}
	}

	public class Shader : Object {
		public Shader(string name) {
			this.name = name;
		}

		public static Shader Find(string name) {
			return new Shader(name);
		}
	}
}
