// Stand-in for the Unity player loop: scene loading, messages by name, frames, coroutines,
// Invoke, input and contacts. The start (example/) drives it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<ScriptableObject> assets = new List<ScriptableObject>();
		static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static bool loading;
		static bool inFrame;
		static bool inEndOfFrame;
		static string pendingScene;
		internal static Scene activeScene;
		internal static int frameCount;
		internal static double time;

		class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public int frame; }

		/// <summary>Registers the builder that makes a scene's objects, as the scene file would.</summary>
		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			sceneNames[buildIndex] = name;
			builders[name] = build;
		}

		/// <summary>Quits the player (its objects get OnDisable and OnDestroy) and forgets every object, scene and pref.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Live().Where(g => g.transform.parent == null).ToArray()) Destroy(go);
			objects.Clear(); assets.Clear(); coroutines.Clear(); invocations.Clear();
			held.Clear(); pressed.Clear(); PlayerPrefs.prefs.Clear();
			pendingScene = null; frameCount = 0; time = 0; activeScene = default(Scene);
			AudioListener.volume = 1;
			Social.localUser = new Social.LocalUser();
		}

		/// <summary>Loads a scene now, by name or build index.</summary>
		public static void Load(string scene)
		{
			int index;
			if (int.TryParse(scene, out index)) scene = sceneNames.TryGetValue(index, out string named) ? named : scene;
			// A scene with no registered builder throws ArgumentException here, whereas Unity's
			// scene loading logs an error and carries on.
			if (!builders.ContainsKey(scene)) throw new ArgumentException("no scene " + scene);
			bool first = activeScene.name == null;
			foreach (GameObject go in objects.Where(g => !g.persistent && g.transform.parent == null).ToArray()) Destroy(go);
			activeScene = new Scene { name = scene, buildIndex = sceneNames.First(p => p.Value == scene).Key };
			int from = objects.Count;
			loading = true;
			try { builders[scene](); } finally { loading = false; }
			foreach (GameObject go in objects.Skip(from).Where(g => g.transform.parent == null && !g.asset).ToArray()) Activate(go);
			if (!first) foreach (MonoBehaviour mb in Behaviours()) Send(mb, "OnLevelWasLoaded");
		}

		internal static void RequestLoad(string scene) { pendingScene = scene; }

		internal static void RequestLoad(int index) { pendingScene = sceneNames[index]; }

		/// <summary>Runs one frame: Start, FixedUpdate, physics, Update, coroutines and Invoke, end of frame.</summary>
		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			time = Math.Round(time + Time.deltaTime, 6);
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				Send(mb, "Start");
			}
			// FixedUpdate runs exactly once per frame here, and only for behaviours that have
			// started; each Rigidbody2D also steps once by fixedDeltaTime. In Unity, FixedUpdate
			// follows its own fixed timestep, so it runs zero, one or several times in a frame.
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "FixedUpdate");
			foreach (Rigidbody2D rb in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>().ToArray()) rb.Step(Time.fixedDeltaTime);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && !c.endOfFrame && c.frame <= frameCount && time + 1e-6 >= c.waitUntil) Resume(c);
			foreach (Invocation inv in invocations.ToArray()) {
				if (!invocations.Contains(inv) || time + 1e-6 < inv.due || inv.frame > frameCount) continue;
				if (inv.rate < 0) invocations.Remove(inv); else inv.due += Math.Max(inv.rate, Time.deltaTime);
				if (inv.owner) Call(inv.owner, inv.method);
			}
			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.endOfFrame && c.frame <= frameCount) Resume(c);
			inEndOfFrame = false;
			coroutines.RemoveAll(c => c.done);
			invocations.RemoveAll(i => !i.owner);
			pressed.Clear();
			inFrame = false;
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		/// <summary>Runs the frames that make up the given time.</summary>
		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--) Frame();
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !IsAsset(g)); }

		static bool IsAsset(GameObject go) { return go.transform.root.gameObject.asset; }

		/// <summary>Every object of the scene and the kept ones, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return Live().ToArray(); } }

		/// <summary>The K-th live object of that name (clones share one), or null.</summary>
		public static GameObject Find(string name, int k = 1)
		{
			return Live().Where(g => g.name == name).Skip(k - 1).FirstOrDefault();
		}

		static MonoBehaviour[] Behaviours()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => !m.destroyed).ToArray();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Makes an object that lives outside the scene, as a prefab asset does.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static T Asset<T>(Action<T> set) where T : ScriptableObject
		{
			T asset = CreateAsset<T>();
			set(asset);
			return asset;
		}

		internal static T CreateAsset<T>() where T : ScriptableObject
		{
			T asset = (T)Activator.CreateInstance(typeof(T));
			asset.name = typeof(T).Name;
			FillSerialized(asset);
			assets.Add(asset);
			Send(asset, "OnEnable");
			return asset;
		}

		/// <summary>Fills public array, list and [Serializable] class fields left null, as the serializer does.</summary>
		static void FillSerialized(object target)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t)) f.SetValue(target, Activator.CreateInstance(t));
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			FillSerialized(c);
			go.components.Add(c);
			if (c is MonoBehaviour mb && !loading && !IsAsset(go) && go.activeInHierarchy) Wake(mb);
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) {
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		static void Activate(GameObject root)
		{
			foreach (Transform t in root.transform.SelfAndDescendants())
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
					if (!mb.destroyed && t.gameObject.activeInHierarchy) Wake(mb);
		}

		/// <summary>Turns the object off (or marks it destroyed), then sends OnDisable to what was running.</summary>
		static void Deactivate(GameObject root, Action turnOff)
		{
			var running = root.transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).Where(m => m.awoken && m.enabled && !m.destroyed).ToArray();
			foreach (Transform t in root.transform.SelfAndDescendants())
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>()) StopCoroutines(mb);
			turnOff();
			foreach (MonoBehaviour mb in running) Send(mb, "OnDisable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value) return;
			bool was = go.activeInHierarchy;
			go.active = value;
			if (IsAsset(go) || loading || go.destroyed) return;
			if (!was && go.activeInHierarchy) Activate(go);
			else if (was && !go.activeInHierarchy) { go.active = true; Deactivate(go, () => go.active = false); }
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) {
				var awoken = go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components).OfType<MonoBehaviour>().Where(m => m.awoken && !m.destroyed).ToArray();
				Deactivate(go, () => {
					foreach (Transform t in go.transform.SelfAndDescendants().ToArray()) {
						t.gameObject.destroyed = true;
						foreach (Component c in t.gameObject.components) c.destroyed = true;
					}
				});
				go.transform.SetParent(null);
				objects.RemoveAll(g => g.destroyed);
				foreach (MonoBehaviour mb in awoken) Send(mb, "OnDestroy");
			} else if (obj is Component c) {
				bool running = c is MonoBehaviour mb && mb.awoken && mb.isActiveAndEnabled;
				if (c is MonoBehaviour m) StopCoroutines(m);
				c.destroyed = true;
				if (running) Send(c, "OnDisable");
				if (c is MonoBehaviour w && w.awoken) Send(c, "OnDestroy");
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		internal static T FindObjectOfType<T>() where T : Object
		{
			T asset = assets.OfType<T>().FirstOrDefault(a => a);
			if (asset) return asset;
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => c);
		}

		/// <summary>Copies an object with its children; references inside the copy point at the copies.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyTree(source, null, map);
			loading = wasLoading;
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			if (!loading && copy.active) Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component clone;
				if (c is MonoBehaviour) {
					clone = (Component)Activator.CreateInstance(c.GetType());
					// Only public fields are copied into the clone, and each keeps the same
					// reference. Unity copies serialized fields instead, so private
					// [SerializeField] fields are lost here. Public fields Unity does not
					// serialize, such as a Dictionary, end up shared between original and copy
					// here, unlike Unity.
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(clone, f.GetValue(c));
					((MonoBehaviour)clone).enabled = ((MonoBehaviour)c).enabled;
				} else {
					clone = (Component)typeof(object).GetMethod("MemberwiseClone", All).Invoke(c, null);
				}
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Only fields that hold an Object, or an array of Objects, are pointed at the copies. An
		/// Object kept inside a List still refers to the original, while Unity's Instantiate also
		/// remaps references in serialized lists.
		/// </summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						f.SetValue(c, copy);
					}
				}
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && !m.IsGenericMethod);
			return methods[(type, name)] = found;
		}

		/// <summary>Sends a message by name: the method runs if the object has it, private ones too.</summary>
		public static object Send(object target, string message, params object[] args)
		{
			if (target is Object o && o.destroyed && message != "OnDisable" && message != "OnDestroy") return null;
			MethodInfo m = Method(target.GetType(), message);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			return Invoke(target, m, ps.Select((p, i) => i < args.Length ? args[i] : p.HasDefaultValue ? p.DefaultValue : null).ToArray());
		}

		/// <summary>Runs the method; an exception inside it comes out as itself.</summary>
		public static object Invoke(object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static object Call(MonoBehaviour mb, string method)
		{
			// A missing method throws MissingMethodException here, for Invoke, InvokeRepeating and
			// StartCoroutine by name alike, whereas Unity logs an error and goes on.
			if (Method(mb.GetType(), method) == null) throw new MissingMethodException(mb.GetType().Name, method);
			return Send(mb, method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			// On an inactive object the coroutine is returned without being run or queued, so it
			// never starts and nothing is reported; Unity logs an error in this case.
			if (!owner.gameObject.activeInHierarchy) return c;
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			if (!c.routine.MoveNext()) { c.done = true; return; }
			object y = c.routine.Current;
			c.endOfFrame = y is WaitForEndOfFrame;
			c.frame = c.endOfFrame && inFrame && !inEndOfFrame ? frameCount : frameCount + 1;
			c.waitUntil = y is WaitForSeconds w ? time + w.seconds : 0;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)mb)) c.done = true;
		}

		internal static void Invoke(MonoBehaviour mb, string method, float delay, float rate)
		{
			invocations.Add(new Invocation { owner = mb, method = method, due = time + delay, rate = rate, frame = frameCount + 1 });
		}

		internal static void CancelInvoke(MonoBehaviour mb) { invocations.RemoveAll(i => i.owner == (object)mb); }

		/// <summary>A pointer event to the first object up from this one that handles it.</summary>
		public static bool Pointer(GameObject go, string kind)
		{
			PointerEventData data = new PointerEventData();
			for (Transform t = go.transform; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy) return false;
				var handlers = t.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled && !m.destroyed).ToArray();
				bool handled = false;
				foreach (MonoBehaviour m in handlers) {
					if (kind == "down" && m is IPointerDownHandler d) { d.OnPointerDown(data); handled = true; }
					if (kind == "up" && m is IPointerUpHandler u) { u.OnPointerUp(data); handled = true; }
					if (kind == "click" && m is IPointerClickHandler k) { k.OnPointerClick(data); handled = true; }
				}
				if (handled) return true;
			}
			return false;
		}

		public static void KeyDown(KeyCode key) { held.Add(key); pressed.Add(key); }

		public static void KeyUp(KeyCode key) { held.Remove(key); }

		static bool CanTouch(GameObject go)
		{
			Collider2D col = go.GetComponent<Collider2D>();
			return go.activeInHierarchy && (col == null || col.enabled);
		}

		/// <summary>A collision between a and b, sent to both; the relative velocity is given or taken from the bodies.</summary>
		public static void Hit(GameObject a, GameObject b, Vector2? relativeVelocity = null)
		{
			if (!CanTouch(a) || !CanTouch(b)) return;
			Vector2 va = a.GetComponentInParent<Rigidbody2D>() ? a.GetComponentInParent<Rigidbody2D>().velocity : Vector2.zero;
			Vector2 vb = b.GetComponentInParent<Rigidbody2D>() ? b.GetComponentInParent<Rigidbody2D>().velocity : Vector2.zero;
			Vector2 rel = relativeVelocity ?? va - vb;
			Deliver(a, "OnCollisionEnter2D", new Collision2D(b, -rel));
			Deliver(b, "OnCollisionEnter2D", new Collision2D(a, rel));
		}

		/// <summary>A trigger contact between a and b (enter or exit), sent to both.</summary>
		public static void Trigger(GameObject a, GameObject b, bool enter)
		{
			if (!CanTouch(a) || !CanTouch(b)) return;
			string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
			Deliver(a, message, b.GetComponent<Collider2D>());
			Deliver(b, message, a.GetComponent<Collider2D>());
		}

		static void Deliver(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				if (mb.isActiveAndEnabled && !mb.destroyed && go.activeInHierarchy) Send(mb, message, arg);
		}
	}
}
