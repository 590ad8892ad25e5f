// Stand-in for UnityEngine.Collider and BoxCollider: an axis-aligned box around the object
// (its size scaled by the transform's lossyScale) that Physics.Raycast can hit.
namespace UnityEngine {
	public class Collider : Component {
		bool colliderEnabled = true;

		public bool enabled {
			get { return colliderEnabled; }
			set { colliderEnabled = value; }
		}

		internal virtual void WorldBox(out Vector3 min, out Vector3 max) {
			min = max = transform.position;
		}
	}

	public class BoxCollider : Collider {
		Vector3 boxSize = Vector3.one;

		public Vector3 size {
			get { return boxSize; }
			set { boxSize = value; }
		}

		internal override void WorldBox(out Vector3 min, out Vector3 max) {
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position;
			Vector3 s = Vector3.Scale(boxSize, scale);
			Vector3 half = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}
}
