// Stand-in for UnityEngine.GameObject: a named node holding components (the first is its Transform),
// with its own active flag; activation, messages and lookups are carried out by the Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool isAsset;        // registered as a resource / being built by Instantiate: not in the scene
		internal bool keepOnLoad;     // DontDestroyOnLoad
		internal Transform tf;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			Engine.Register(this);
		}

		internal GameObject(string name, bool building) {
			this.name = name;
			isAsset = building;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			Engine.Register(this);
		}

		public Transform transform {
			get { return tf; }
		}

		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf {
			get { return selfActive; }
		}

		public bool activeInHierarchy {
			get {
				if (!selfActive || isAsset || destroyed) {
					return false;
				}
				Transform p = tf.parentTf;
				return p == null || p.go.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (selfActive == value) {
				return;
			}
			bool was = activeInHierarchy;
			selfActive = value;
			Engine.ActiveChanged(this, was);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					found.Add((T)c);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy) {
				found.AddRange(GetComponents<T>());
				foreach (Transform child in tf) {
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			return Engine.AddComponent(this, componentType);
		}

		public void SendMessage(string methodName) {
			Engine.SendMessage(this, methodName, false, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			Engine.SendMessage(this, methodName, true, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			Engine.SendMessage(this, methodName, false, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			Engine.SendMessage(this, methodName, true, value, options);
		}

		public static GameObject Find(string name) {
			return Engine.Find(name);
		}
	}
}
