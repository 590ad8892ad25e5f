// Stand-in for Prime31's demo-kit MonoBehaviourGUI: the base of SocketGUI. Prime31 arranges the
// OnGUI buttons in columns; there is no screen here, so the column calls lay out nothing.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
		protected void beginColumn() {
		}

		protected void endColumn() {
			endColumn(false);
		}

		protected void endColumn(bool hasSecondColumn) {
		}
	}
}
