// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled
// (OnEnable/OnDisable are sent when that changes on an active object).
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}
}
