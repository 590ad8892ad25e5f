// Stand-in for UnityEngine.Physics, Ray and RaycastHit: a ray straight along +z hits the nearest
// enabled collider on an active object whose world box contains the ray's x,y.
namespace UnityEngine {
	public struct Ray {
		Vector3 o;
		Vector3 d;

		public Ray(Vector3 origin, Vector3 direction) {
			o = origin;
			d = direction;
		}

		public Vector3 origin {
			get { return o; }
		}

		public Vector3 direction {
			get { return d; }
		}
	}

	public struct RaycastHit {
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		internal float hitDistance;

		public Collider collider {
			get { return hitCollider; }
		}

		public Transform transform {
			get { return hitCollider != null ? hitCollider.transform : null; }
		}

		public Vector3 point {
			get { return hitPoint; }
		}

		public float distance {
			get { return hitDistance; }
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			bool found = false;
			Vector3 o = ray.origin;
			foreach (GameObject g in Engine.objects) {
				if (!g.activeInHierarchy) {
					continue;
				}
				foreach (Component comp in g.components) {
					Collider c = comp as Collider;
					if (c == null || !c.enabled || c.destroyed) {
						continue;
					}
					Vector3 min, max;
					c.WorldBox(out min, out max);
					if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y || max.z < o.z) {
						continue;
					}
					float d = min.z > o.z ? min.z - o.z : 0f;
					if (d > distance || (found && d >= hitInfo.hitDistance)) {
						continue;
					}
					found = true;
					hitInfo.hitCollider = c;
					hitInfo.hitDistance = d;
					hitInfo.hitPoint = new Vector3(o.x, o.y, o.z + d);
				}
			}
			return found;
		}
	}
}
