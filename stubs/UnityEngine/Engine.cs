// The engine stand-in's runtime (not a Unity type): the scene's objects, activation and the
// messages it sends by name, the frame loop, coroutines, deferred Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> notStarted = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<Type, Dictionary<string, Handler[]>> methodCache = new Dictionary<Type, Dictionary<string, Handler[]>>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// ---- objects and components ----

		internal static void Register(GameObject g) {
			objects.Add(g);
		}

		internal static IEnumerable<GameObject> Roots() {
			return objects.Where(g => !g.destroyed && !g.isAsset && g.tf.parentTf == null).ToList();
		}

		internal static Component AddComponent(GameObject g, Type type) {
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) {
				Debug.LogError("AddComponent: " + type + " is not a component type");
				return null;
			}
			if (type == typeof(Transform)) {
				return g.tf;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (req.m_Type0 != null && g.GetComponent(req.m_Type0) == null) {
					AddComponent(g, req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(g, c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && g.activeInHierarchy) {
				Activate(mb);
			}
			return c;
		}

		static void Attach(GameObject g, Component c) {
			c.go = g;
			g.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				behaviours.Add(mb);
				notStarted.Add(mb);
			}
		}

		static void Activate(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.isEnabled && !b.destroyed && b.go.activeInHierarchy) {
				Call(b, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour b) {
			StopCoroutines(b);
			if (b.awoken && b.isEnabled) {
				Call(b, "OnDisable");
			}
		}

		// After a change that may have switched `g` (and so its subtree) on or off in the hierarchy.
		internal static void ActiveChanged(GameObject g, bool was) {
			bool now = g.activeInHierarchy;
			if (was == now || g.destroyed) {
				return;
			}
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) {
					continue;
				}
				if (now) {
					Activate(mb);
				} else {
					Deactivate(mb);
				}
			}
			foreach (Transform child in g.tf.children.ToArray()) {
				ActiveChanged(child.go, was && child.go.selfActive);
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.go == null || mb.destroyed || !mb.awoken || !mb.go.activeInHierarchy) {
				return;
			}
			Call(mb, mb.isEnabled ? "OnEnable" : "OnDisable");
		}

		internal static void SetParent(Transform t, Transform parent) {
			if (parent == t.parentTf) {
				return;
			}
			for (Transform p = parent; p != null; p = p.parentTf) {
				if (p == t) {
					Debug.LogError("Cannot make " + t.name + " a child of itself");
					return;
				}
			}
			Vector3 pos = t.position;
			Quaternion rot = t.rotation;
			Vector3 scale = t.lossyScale;
			bool was = t.go.activeInHierarchy;
			if (t.parentTf != null) {
				t.parentTf.children.Remove(t);
			}
			t.parentTf = parent;
			if (parent != null) {
				parent.children.Add(t);
			}
			t.localScale = parent == null ? scale : Transform.Divide(scale, parent.lossyScale);
			t.position = pos;
			t.rotation = rot;
			ActiveChanged(t.go, was);
		}

		internal static GameObject Find(string name) {
			if (name == null) {
				return null;
			}
			if (name.IndexOf('/') < 0) {
				foreach (GameObject g in objects) {
					if (!g.destroyed && g.name == name && g.activeInHierarchy) {
						return g;
					}
				}
				return null;
			}
			bool rootOnly = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? "" : path.Substring(slash + 1);
			for (int pass = 0; pass < (rootOnly ? 1 : 2); pass++) {
				foreach (GameObject g in objects) {
					if (g.destroyed || g.name != first || (pass == 0) != (g.tf.parentTf == null)) {
						continue;
					}
					Transform t = rest.Length == 0 ? g.tf : g.tf.Find(rest);
					if (t != null && t.go.activeInHierarchy) {
						return t.go;
					}
				}
			}
			return null;
		}

		internal static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject;
			if (g == null && target is Component) {
				g = ((Component)target).go;
			}
			if (g != null) {
				g.tf.root.go.keepOnLoad = true;
			}
		}

		internal static void MakeAsset(Object asset) {
			GameObject g = asset as GameObject;
			if (g == null && asset is Component) {
				g = ((Component)asset).go;
			}
			if (g == null) {
				return;
			}
			g = g.tf.root.go;
			g.isAsset = true;
			foreach (Coroutine co in coroutines) {
				if (co.owner.go != null && co.owner.go.tf.root == g.tf) {
					co.finished = true;
				}
			}
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float t) {
			if ((object)obj == null || obj.destroyed) {
				return;
			}
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		static void ProcessDestroys() {
			bool any = true;
			while (any) {
				any = false;
				foreach (KeyValuePair<Object, double> e in destroyQueue.ToArray()) {
					if (e.Value <= Time.now + 1e-6) {
						destroyQueue.Remove(e);
						DestroyNow(e.Key);
						any = true;
					}
				}
			}
		}

		/// <summary>
		/// No OnDestroy is sent to a destroyed behaviour here, unlike Unity, which calls it.
		/// </summary>
		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			GameObject g = obj as GameObject;
			if (g != null) {
				bool active = g.activeInHierarchy;
				if (g.tf.parentTf != null) {
					g.tf.parentTf.children.Remove(g.tf);
					g.tf.parentTf = null;
				}
				DestroyTree(g, active);
				return;
			}
			Component c = obj as Component;
			if (c is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
				return;
			}
			if (c != null) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && c.go != null && c.go.activeInHierarchy) {
					Deactivate(mb);
				} else if (mb != null) {
					StopCoroutines(mb);
				}
				c.destroyed = true;
				if (c.go != null) {
					c.go.components.Remove(c);
				}
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject g, bool active) {
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) {
					if (active) {
						Deactivate(mb);
					} else {
						StopCoroutines(mb);
					}
				}
			}
			foreach (Transform child in g.tf.children.ToArray()) {
				DestroyTree(child.go, active && child.go.selfActive);
			}
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
			g.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			if ((object)original == null || original.destroyed) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject src = original as GameObject;
			if (src == null && original is Component) {
				src = ((Component)original).go;
			}
			if (src == null) {
				Object copy = original.CopyAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform)) {
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			root.name = src.name + "(Clone)";
			root.tf.localScale = src.tf.localScale;
			root.tf.position = position ?? src.tf.position;
			root.tf.rotation = rotation ?? src.tf.rotation;
			root.isAsset = false;
			ActiveChanged(root, false);
			Object result;
			return map.TryGetValue(original, out result) ? result : root;
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(src.name, parent == null);
			g.selfActive = src.selfActive;
			g.layer = src.layer;
			map[src] = g;
			map[src.tf] = g.tf;
			if (parent != null) {
				g.tf.parentTf = parent.tf;
				parent.tf.children.Add(g.tf);
			}
			g.tf.localPosition = src.tf.localPosition;
			g.tf.localRotation = src.tf.localRotation;
			g.tf.localScale = src.tf.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(g, copy);
				map[c] = copy;
			}
			foreach (Transform child in src.tf.children) {
				CloneTree(child.go, g, map);
			}
			return g;
		}

		// Unity's rule: public or [SerializeField] fields of serializable types; the engine's own
		// components copy all their state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			Behaviour fb = from as Behaviour;
			if (fb != null) {
				((Behaviour)to).isEnabled = fb.isEnabled;
			}
			for (Type k = from.GetType(); k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType) {
				bool engineType = k.Namespace == "UnityEngine";
				foreach (FieldInfo f in k.GetFields(Declared)) {
					if (f.IsLiteral || (f.IsInitOnly && !engineType)) {
						continue;
					}
					if (!engineType) {
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) {
							continue;
						}
						if (f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType)) {
							continue;
						}
					}
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) {
				return true;
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) {
				return false;
			}
			if (t.IsArray) {
				Type e = t.GetElementType();
				return t.GetArrayRank() == 1 && !e.IsArray && !IsList(e) && Serializable(e);
			}
			if (IsList(t)) {
				Type e = t.GetGenericArguments()[0];
				return !e.IsArray && !IsList(e) && Serializable(e);
			}
			if (t.IsGenericType || t.IsInterface || t.IsAbstract) {
				return false;
			}
			if (t.Namespace == "UnityEngine") {
				return true;
			}
			if (t.Namespace != null && t.Namespace.StartsWith("System")) {
				return false;
			}
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsList(Type t) {
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value == null) {
				return null;
			}
			Object o = value as Object;
			if (o != null) {
				Object clone;
				return map.TryGetValue(o, out clone) ? clone : o;
			}
			Array arr = value as Array;
			if (arr != null && arr.Rank == 1) {
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) {
					copy.SetValue(Remap(arr.GetValue(i), map), i);
				}
				return copy;
			}
			if (IsList(value.GetType())) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in (IList)value) {
					copy.Add(Remap(e, map));
				}
				return copy;
			}
			// Instances of [Serializable] classes come back as the same reference, so original and
			// clone share them; Unity's Instantiate gives the clone its own copy.
			return value;
		}

		// ---- messages ----

		// A method a message can reach, with its parameter type (null when it takes none).
		sealed class Handler {
			internal MethodInfo method;
			internal Type param;
		}

		static Handler[] Methods(Type type, string name) {
			Dictionary<string, Handler[]> byName;
			if (!methodCache.TryGetValue(type, out byName)) {
				byName = new Dictionary<string, Handler[]>();
				methodCache[type] = byName;
			}
			Handler[] found;
			if (!byName.TryGetValue(name, out found)) {
				List<Handler> list = new List<Handler>();
				for (Type k = type; k != null && k != typeof(MonoBehaviour); k = k.BaseType) {
					foreach (MethodInfo m in k.GetMethods(Declared)) {
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name == name && !m.IsGenericMethodDefinition && ps.Length <= 1) {
							list.Add(new Handler { method = m, param = ps.Length == 1 ? ps[0].ParameterType : null });
						}
					}
				}
				found = list.ToArray();
				byName[name] = found;
			}
			return found;
		}

		// The overload to call: with an argument, a one-parameter method taking it, else a
		// parameterless one; without, a parameterless one.
		static Handler Pick(Type type, string name, bool hasArg, object value) {
			Handler none = null;
			foreach (Handler h in Methods(type, name)) {
				if (h.param == null) {
					if (none == null) {
						none = h;
					}
				} else if (hasArg) {
					Type p = h.param;
					if (value == null ? (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) : p.IsInstanceOfType(value)) {
						return h;
					}
				}
			}
			return none;
		}

		static void Invoke(MonoBehaviour target, Handler h, object value) {
			try {
				h.method.Invoke(target, h.param != null ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
			} catch (Exception e) {
				Report(e);
			}
		}

		internal static void Call(MonoBehaviour target, string name) {
			Handler h = Pick(target.GetType(), name, false, null);
			if (h != null) {
				Invoke(target, h, null);
			}
		}

		internal static void Report(Exception e) {
			string where = "";
			if (e.StackTrace != null) {
				where = e.StackTrace.Split('\n')[0].Trim();
				if (where.StartsWith("at ")) {
					where = where.Substring(3);
				}
			}
			// One line with only the top stack frame; Unity logs the exception with its whole
			// stack trace.
			string line = "Exception: " + e.GetType().FullName + ": " + e.Message + " at " + where;
			Host.Output?.Invoke(line.Replace("\r", "").Replace("\n", " "));
		}

		internal static void SendMessage(GameObject g, string name, bool hasArg, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) {
					continue;
				}
				Handler h = Pick(mb.GetType(), name, hasArg, value);
				if (h != null) {
					received = true;
					Invoke(mb, h, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		internal static void ApplicationPause(bool paused) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.destroyed || !b.awoken || !b.go.activeInHierarchy) {
					continue;
				}
				Handler h = Pick(b.GetType(), "OnApplicationPause", true, paused);
				if (h != null) {
					Invoke(b, h, paused);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) {
				Debug.LogError("Coroutine couldn't be started: the routine is null");
				return null;
			}
			if (owner.go == null || !owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, bool hasArg, object value) {
			Handler h = Pick(owner.GetType(), name, hasArg, value);
			if (h == null || !typeof(IEnumerator).IsAssignableFrom(h.method.ReturnType)) {
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try {
				routine = (IEnumerator)h.method.Invoke(owner, h.param != null ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
				return null;
			}
			return StartCoroutine(owner, routine);
		}

		static void Step(Coroutine co) {
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (!more) {
				co.finished = true;
				return;
			}
			object y = co.routine.Current;
			co.waitFor = y;
			co.yieldFrame = Time.frame;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) {
				co.resumeAt = Time.now + w.seconds;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines) {
				if (co.owner == owner) {
					co.finished = true;
				}
			}
		}

		static void ResumeCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.finished || Time.frame <= co.yieldFrame) {
					continue;
				}
				if (co.owner.destroyed || co.owner.go == null || !co.owner.go.activeInHierarchy) {
					co.finished = true;
					continue;
				}
				if (co.waitFor is WaitForSeconds && Time.now + 1e-6 < co.resumeAt) {
					continue;
				}
				WWW www = co.waitFor as WWW;
				if (www != null && !www.isDone) {
					www.Wait(30000);
				}
				Step(co);
			}
			coroutines.RemoveAll(c => c.finished);
		}

		// ---- the frame ----

		internal static void Frame() {
			Time.frame++;
			// Time advances a fixed 1/30 s per frame, so frame 3 is at 0.1 s; Unity's Time.time
			// follows the real clock.
			Time.now = Time.frame * (1.0 / 30.0);
			Input.BeginFrame();
			RunStarts();
			// Update is the only per-frame message: LateUpdate and FixedUpdate are never sent by
			// this runtime, unlike Unity.
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && !b.destroyed && b.isEnabled && b.go.activeInHierarchy) {
					Call(b, "Update");
				}
			}
			ResumeCoroutines();
			GuiPass();
			ProcessDestroys();
			if (Application.pendingLevel != null) {
				LoadLevelNow();
			}
			Input.EndFrame();
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		static void RunStarts() {
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour b in notStarted.ToArray()) {
					if (b.destroyed || b.started || !b.awoken || !b.isEnabled || !b.go.activeInHierarchy) {
						continue;
					}
					b.started = true;
					Call(b, "Start");
					any = true;
				}
				notStarted.RemoveAll(b => b.started || b.destroyed);
			}
		}

		internal static void GuiPass() {
			Host.GuiButtons.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && !b.destroyed && b.isEnabled && b.go.activeInHierarchy) {
					// OnGUI runs once per frame here; Unity may call it several times per frame,
					// once for each GUI event such as layout and repaint.
					Call(b, "OnGUI");
				}
			}
		}

		static void LoadLevelNow() {
			string level = Application.pendingLevel;
			Application.pendingLevel = null;
			foreach (GameObject g in objects.ToArray()) {
				if (!g.destroyed && !g.isAsset && !g.keepOnLoad && g.tf.parentTf == null) {
					DestroyNow(g);
				}
			}
			Application.loadedLevelName = level;
			if (Host.SceneLoader != null) {
				try {
					Host.SceneLoader(level);
				} catch (Exception e) {
					Report(e);
				}
			}
		}

		internal static void Reset() {
			foreach (GameObject g in objects) {
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				g.destroyed = true;
			}
			foreach (Object o in Resources.assets.Values) {
				if ((object)o != null) {
					o.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			notStarted.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
		}
	}
}
