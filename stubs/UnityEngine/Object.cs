// Stand-in for UnityEngine.Object: name, instance id, Unity's null rules for destroyed objects,
// and the static Instantiate / Destroy / DontDestroyOnLoad that the engine carries out.
using System;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal int instanceId = ++lastId;
		internal bool destroyed;
		string objName = "";

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() {
			return objName;
		}

		internal virtual void SetName(string value) {
			objName = value;
		}

		// A shallow copy with its own id (Instantiate of a plain asset).
		internal Object CopyAsset() {
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++lastId;
			copy.destroyed = false;
			return copy;
		}

		static bool IsNull(Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object x, Object y) {
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) {
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool(Object exists) {
			return !IsNull(exists);
		}

		public override bool Equals(object other) {
			if (other == null) {
				return destroyed;
			}
			Object o = other as Object;
			return (object)o != null && this == o;
		}

		public override int GetHashCode() {
			return instanceId;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original) {
			return Engine.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) {
			Engine.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			Engine.DontDestroyOnLoad(target);
		}
	}
}
