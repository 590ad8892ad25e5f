// Stand-in for UnityEngine.AudioSource: keeps clip, volume and a playing flag; makes no sound.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		AudioClip sourceClip;
		float sourceVolume = 1f;
		bool playing;

		public AudioClip clip {
			get { return sourceClip; }
			set { sourceClip = value; }
		}

		public float volume {
			get { return sourceVolume; }
			set { sourceVolume = Mathf.Clamp01(value); }
		}

		public bool isPlaying {
			get { return playing; }
		}

		public void Play() {
			playing = true;
		}

		public void Stop() {
			playing = false;
		}

		public void Pause() {
			playing = false;
		}

		public void PlayOneShot(AudioClip clip) {
		}
	}
}
