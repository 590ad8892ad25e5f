// Stand-in for UnityEngine.Component: something attached to a GameObject; lookups and
// SendMessage go through its GameObject.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;

		internal override string GetName() {
			return go != null ? go.name : base.GetName();
		}

		internal override void SetName(string value) {
			if (go != null) {
				go.name = value;
			} else {
				base.SetName(value);
			}
		}

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go != null ? go.tf : null; }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : Component {
			return go != null ? go.GetComponent<T>() : null;
		}

		public Component GetComponent(Type type) {
			return go != null ? go.GetComponent(type) : null;
		}

		public void SendMessage(string methodName) {
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			go.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			go.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			go.SendMessage(methodName, value, options);
		}
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}
}
