// Stand-in for UnityEngine.Transform: parent/children and local position, rotation and scale.
// World position = parent position + parent lossyScale * localPosition (rotation is stored but
// does not move children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Transform : Component, IEnumerable {
		internal Transform parentTf;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform() {
		}

		public Transform parent {
			get { return parentTf; }
			set { Engine.SetParent(this, value); }
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.parentTf != null) {
					t = t.parentTf;
				}
				return t;
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 lossyScale {
			// Scales multiply component by component and ignore every parent's rotation, unlike
			// Unity, which takes lossyScale from the full world matrix, so it differs under
			// rotated parents.
			get { return parentTf == null ? localScl : Vector3.Scale(parentTf.lossyScale, localScl); }
		}

		public Vector3 position {
			get { return parentTf == null ? localPos : parentTf.position + Vector3.Scale(parentTf.lossyScale, localPos); }
			set {
				if (parentTf == null) {
					localPos = value;
				} else {
					localPos = Divide(value - parentTf.position, parentTf.lossyScale);
				}
			}
		}

		public Quaternion rotation {
			get { return parentTf == null ? localRot : parentTf.rotation * localRot; }
			set { localRot = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		// A child by name, or a path "a/b/c" below this transform; inactive children included.
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) {
					continue;
				}
				Transform found = null;
				foreach (Transform c in t.children) {
					if (c.name == part) {
						found = c;
						break;
					}
				}
				if (found == null) {
					return null;
				}
				t = found;
			}
			return t == this ? null : t;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
