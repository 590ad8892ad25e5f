// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts; the Engine sends it
// Awake/OnEnable/Start/Update/OnGUI/OnDisable/OnApplicationPause by name and runs its coroutines.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) {
			return Engine.StartCoroutine(this, methodName, false, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			return Engine.StartCoroutine(this, methodName, true, value);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this);
		}
	}
}
