// Stand-in for UnityEngine.Physics, Ray and RaycastHit: a ray straight along +z hits the nearest
// enabled collider on an active object whose world box contains the ray's x,y.
namespace UnityEngine {
	public struct Ray {
		Vector3 o;

		public Ray(Vector3 origin) {
			o = origin;
		}

		public Vector3 origin {
			get { return o; }
		}
	}

	public struct RaycastHit {
		internal Collider hitCollider;

		public Transform transform {
			get { return hitCollider != null ? hitCollider.transform : null; }
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			bool found = false;
			float nearest = 0f;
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
					if (d > distance || (found && d >= nearest)) {
						continue;
					}
					found = true;
					hitInfo.hitCollider = c;
					nearest = d;
				}
			}
			return found;
		}
	}
}
