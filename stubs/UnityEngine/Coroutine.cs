// Stand-ins for UnityEngine.YieldInstruction, Coroutine and WaitForSeconds: handles the Engine's
// coroutine scheduler understands.
using System.Collections;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;         // null, WaitForSeconds or WWW
		internal double resumeAt;
		internal int yieldFrame;
		internal bool finished;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
