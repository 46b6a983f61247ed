// Part of the engine stand-in, and not a Unity class: the player loop and the driver that the
// example and the tests use. It keeps the scene, runs frames at a fixed 1/30 s (Start, Update,
// coroutines, invokes, animations, LateUpdate, OnGUI, then the deferred destroys), loads
// Resources, taps and types into objects, and prints the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Player
	{
		public const float FRAME_TIME = 1f / 30f;

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "SceneMain";
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string operatingSystem = "Linux stand-in";
		public static string resourcesPath = findProjectRoot();
		public static bool echo = true;
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static readonly List<string> openedUrls = new List<string>();

		internal static bool buildingView;
		internal static string guiPressed;
		internal static EventType guiEvent;
		internal static List<string> guiButtons = new List<string>();
		internal static List<string> guiLabels = new List<string>();

		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		private static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		private static readonly Queue<InputStep> inputSteps = new Queue<InputStep>();
		private static Dictionary<string, List<string>> resourceIndex;

		private struct InputStep
		{
			public bool down;
			public bool up;
			public bool held;
			public Vector3 position;
		}

		private static string findProjectRoot()
		{
			foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() }) {
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
					if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && Directory.Exists(Path.Combine(d.FullName, "src"))) return d.FullName;
				}
			}
			return Directory.GetCurrentDirectory();
		}

		// Forgets the whole scene and every loaded asset, as a fresh start of the player; the
		// random numbers start again from the same seed.
		public static void reset()
		{
			foreach (GameObject go in allObjects(true)) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			roots.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			assets.Clear();
			inputSteps.Clear();
			resourceIndex = null;
			log.Clear();
			errors.Clear();
			openedUrls.Clear();
			guiButtons.Clear();
			guiLabels.Clear();
			guiPressed = null;
			Input.mouseDown = Input.mouseUp = Input.mouseHeld = false;
			Input.keyUp = KeyCode.None;
			Time._time = 0f;
			Time._frameCount = 0;
			Time.timeScale = 1f;
			Random.rng = new System.Random(7);
			AssetBundle.loaded = 0;
			AndroidJavaObject.calls.Clear();
		}

		internal static void writeLog(string prefix, object message)
		{
			string text = prefix + (message == null ? "Null" : message.ToString());
			log.Add(text);
			if (log.Count > 5000) log.RemoveRange(0, 1000);
			if (echo) Console.WriteLine(text);
		}

		//---------------------------------------------------------------- the scene

		internal static void addRoot(GameObject go)
		{
			if (!roots.Contains(go)) roots.Add(go);
		}

		internal static void removeRoot(GameObject go)
		{
			roots.Remove(go);
		}

		internal static void setLive(GameObject go, bool live)
		{
			foreach (Transform t in subtree(go.transform)) t.gameObject.live = live;
		}

		private static List<Transform> subtree(Transform t)
		{
			return preorder(t);
		}

		private static List<Transform> preorder(Transform t)
		{
			List<Transform> list = new List<Transform>();
			Stack<Transform> stack = new Stack<Transform>();
			stack.Push(t);
			while (stack.Count > 0) {
				Transform x = stack.Pop();
				list.Add(x);
				for (int i = x.children.Count - 1; i >= 0; i--) stack.Push(x.children[i]);
			}
			return list;
		}

		internal static List<GameObject> allObjects()
		{
			return allObjects(false);
		}

		private static List<GameObject> allObjects(bool withDestroyed)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) {
				foreach (Transform t in preorder(root.transform)) {
					if (withDestroyed || !t.gameObject.destroyed) list.Add(t.gameObject);
				}
			}
			return list;
		}

		internal static IEnumerable<Component> componentsBelow(GameObject go, Type type, bool includeInactive)
		{
			foreach (Transform t in preorder(go.transform)) {
				GameObject g = t.gameObject;
				if (g.destroyed || (!includeInactive && go.live && !g.activeInHierarchy)) continue;
				foreach (Component c in g.components.ToArray()) {
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}

		// A name with '/' is a path that may start at any depth; a leading '/' starts at a root.
		internal static GameObject find(string name)
		{
			if (name == null) return null;
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in allObjects()) {
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				if (matchesPath(go.transform, parts, fromRoot)) return go;
			}
			return null;
		}

		private static bool matchesPath(Transform t, string[] parts, bool fromRoot)
		{
			for (int i = parts.Length - 1; i >= 0; i--) {
				if (t == null || t.gameObject.name != parts[i]) return false;
				t = t._parent;
			}
			return !fromRoot || t == null;
		}

		//---------------------------------------------------------------- life cycle and messages

		internal static void awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			callMethod(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) callMethod(mb, "OnEnable");
		}

		internal static void activeChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in preorder(go.transform)) {
				if (t.gameObject != go && !t.gameObject._activeSelf) continue;
				foreach (Component c in t.gameObject.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (nowActive) {
						if (!mb.awoken) awaken(mb);
						else if (mb.enabled) callMethod(mb, "OnEnable");
					} else if (mb.awoken && mb.enabled) {
						callMethod(mb, "OnDisable");
					}
				}
			}
		}

		private static MethodInfo[] methodsNamed(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) list.Add(m);
				}
			}
			found = list.ToArray();
			methods[key] = found;
			return found;
		}

		private static MethodInfo pick(MethodInfo[] candidates, object value, bool hasValue)
		{
			if (hasValue) {
				foreach (MethodInfo m in candidates) {
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
				}
			}
			foreach (MethodInfo m in candidates) {
				if (m.GetParameters().Length == 0) return m;
			}
			return candidates.Length > 0 ? candidates[0] : null;
		}

		internal static object callMethod(Component target, string name)
		{
			return callMethod(target, name, null, false);
		}

		// Calls the named method, private ones too; a method with no parameter is called even
		// when a value is sent. Exceptions are logged, as Unity does, and the frame goes on.
		internal static object callMethod(Component target, string name, object value, bool hasValue)
		{
			MethodInfo m = pick(methodsNamed(target.GetType(), name), value, hasValue);
			if (m == null) return null;
			return invokeMethod(target, m, value);
		}

		private static object invokeMethod(Component target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value };
			if (ps.Length == 1 && (value == null || !ps[0].ParameterType.IsInstanceOfType(value))) {
				if (value != null || ps[0].ParameterType.IsValueType) {
					Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": wrong argument " + (value == null ? "null" : value.GetType().Name));
					return null;
				}
			}
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>
		/// Only a destroyed object is skipped here, so an inactive object still receives the
		/// message; Unity sends no messages to inactive objects.
		/// </summary>
		internal static bool sendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go != null && !go.destroyed) {
				foreach (Component c in go.components.ToArray()) {
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = pick(methodsNamed(c.GetType(), name), value, hasValue);
					if (m == null) continue;
					received = true;
					object r = invokeMethod(c, m, value);
					if (r is IEnumerator) startCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + name + " has no receiver! (" + (go == null ? "null" : go.name) + ")");
			}
			return received;
		}

		//---------------------------------------------------------------- coroutines and invokes

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.methodName = methodName;
			co.routine = routine;
			co.stack.Push(routine);
			coroutines.Add(co);
			step(co);
			return co;
		}

		internal static void stopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines) {
				if (co.owner != owner) continue;
				if ((methodName == null && routine == null) || (methodName != null && co.methodName == methodName) || (routine != null && co.routine == routine)) co.done = true;
			}
		}

		/// <summary>
		/// Any other yielded value resumes on the next frame here, a WaitForEndOfFrame included,
		/// while Unity resumes WaitForEndOfFrame at the end of the same frame, after rendering.
		/// </summary>
		private static bool ready(Coroutine co)
		{
			object w = co.waitFor;
			if (w is WaitForSeconds) return Time.time >= co.resumeTime;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		private static void step(Coroutine co)
		{
			while (!co.done) {
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					co.done = true;
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) {
					co.stack.Push((IEnumerator)current);
					continue;
				}
				co.waitFor = current;
				if (current is WaitForSeconds) co.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
		}

		//---------------------------------------------------------------- destroy and instantiate

		internal static void scheduleDestroy(Object obj, float t)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void destroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				List<Transform> all = preorder(go.transform);
				foreach (Transform t in all) {
					foreach (Component c in t.gameObject.components.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null || !mb.awoken || mb.destroyed) continue;
						if (mb.enabled && t.gameObject.activeInHierarchy) callMethod(mb, "OnDisable");
						callMethod(mb, "OnDestroy");
					}
				}
				foreach (Transform t in all) {
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
				}
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				else roots.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				if (comp is Transform) {
					Debug.LogError("Destroying the transform component is not permitted.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.awoken) {
					if (mb.enabled && mb.gameObject.activeInHierarchy) callMethod(mb, "OnDisable");
					callMethod(mb, "OnDestroy");
				}
				comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		internal static Object instantiate(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) {
				// A plain asset is copied field by field here, so its arrays, lists and other
				// references stay shared with the original; Unity's Instantiate copies the
				// serialized data, giving the clone arrays of its own.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go != null ? go : comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = cloneTree(source, map);
			foreach (KeyValuePair<Object, Object> p in map.ToArray()) {
				if (p.Key is Component && !(p.Key is Transform)) copyFields((Component)p.Key, (Component)p.Value, map);
			}
			clone.name = source.name + "(Clone)";
			setLive(clone, true);
			addRoot(clone);
			if (clone.activeInHierarchy) {
				foreach (Transform t in preorder(clone.transform)) {
					if (!t.gameObject.activeInHierarchy) continue;
					foreach (Component c in t.gameObject.components.ToArray()) awaken(c);
				}
			}
			return go != null ? (Object)clone : (Object)map[comp];
		}

		private static GameObject cloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst._activeSelf = src._activeSelf;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = dst;
				dst.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) {
				if (child.gameObject.destroyed) continue;
				GameObject c = cloneTree(child.gameObject, map);
				c.transform._parent = dst.transform;
				dst.transform.children.Add(c.transform);
			}
			return dst;
		}

		// Engine components copy all their state; scripts copy what Unity serializes: public or
		// [SerializeField] fields of plain, Unity value, object-reference and array types.
		private static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				bool engineType = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly && !engineType) continue;
					if (t == typeof(MonoBehaviour)) continue;
					if (!engineType && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (!engineType && !serializable(f.FieldType)) continue;
					f.SetValue(dst, copyValue(f.GetValue(src), map));
				}
			}
		}

		/// <summary>
		/// Unity also serializes classes and structs marked [Serializable] and more of its own
		/// types, such as Vector4 and AnimationCurve; here such fields fail this test, so a clone
		/// keeps the values its constructor gave them.
		/// </summary>
		private static bool serializable(Type type)
		{
			if (type.IsArray) return serializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return serializable(type.GetGenericArguments()[0]);
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Quaternion) || type == typeof(Color) || type == typeof(Rect);
		}

		private static object copyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				if (map.TryGetValue(o, out mapped)) return mapped;
				if (o is Material) return new Material((Material)o);
				return o;
			}
			Array a = value as Array;
			if (a != null) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(copyValue(a.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object x in list) copy.Add(x is AnimationState ? cloneState((AnimationState)x) : copyValue(x, map));
				return copy;
			}
			return value;
		}

		private static AnimationState cloneState(AnimationState s)
		{
			AnimationState c = new AnimationState();
			c._clip = s._clip;
			c._name = s._name;
			c.speed = s.speed;
			c.wrapMode = s.wrapMode;
			return c;
		}

		//---------------------------------------------------------------- resources

		internal static Type findType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name, false);
				if (t == null) {
					try {
						t = a.GetTypes().FirstOrDefault(x => x.Name == name && (x.Namespace == null || x.Namespace == "UnityEngine"));
					} catch (ReflectionTypeLoadException) {
						continue;
					}
				}
				if (t != null) {
					types[name] = t;
					return t;
				}
			}
			return null;
		}

		private static Dictionary<string, List<string>> index()
		{
			if (resourceIndex != null) return resourceIndex;
			resourceIndex = new Dictionary<string, List<string>>();
			string dir = Path.Combine(resourcesPath, "Resources");
			if (!Directory.Exists(dir)) return resourceIndex;
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) {
				string rel = Path.GetRelativePath(dir, file).Replace('\\', '/');
				string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant();
				List<string> files;
				if (!resourceIndex.TryGetValue(key, out files)) resourceIndex[key] = files = new List<string>();
				files.Add(file);
			}
			return resourceIndex;
		}

		internal static Object loadResource(string path, Type type)
		{
			List<string> files;
			if (path == null || !index().TryGetValue(path.Trim('/').ToLowerInvariant(), out files)) return null;
			foreach (string file in files) {
				Object asset;
				if (!assets.TryGetValue(file, out asset)) {
					asset = loadFile(file);
					if (asset == null) continue;
					assets[file] = asset;
				}
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		private static Object loadFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			string ext = Path.GetExtension(file).ToLowerInvariant();
			switch (ext) {
			case ".prefab":
				bool was = buildingView;
				buildingView = true;
				try {
					return View.load(file, name);
				} finally {
					buildingView = was;
				}
			case ".txt":
			case ".xml":
			case ".csv":
			case ".json":
			case ".bytes":
			case ".html":
				TextAsset text = new TextAsset();
				text.name = name;
				text._text = File.ReadAllText(file);
				return text;
			case ".anim":
				AnimationClip clip = (AnimationClip)blankAsset(typeof(AnimationClip), name);
				clip.length = lengthIn(file);
				return clip;
			case ".wav":
			case ".mp3":
			case ".ogg":
				AudioClip audio = (AudioClip)blankAsset(typeof(AudioClip), name);
				audio.length = lengthIn(file);
				return audio;
			case ".png":
			case ".jpg":
			case ".tga":
			case ".psd":
				return blankAsset(typeof(Texture2D), name);
			// A model gives an empty GameObject here, with none of the child objects, meshes or
			// renderers that Unity imports from the file.
			case ".fbx":
			case ".obj":
				return blankAsset(typeof(GameObject), name);
			case ".mat":
				return blankAsset(typeof(Material), name);
			}
			return null;
		}

		// A placeholder clip may hold its length in seconds; an empty one lasts a second.
		private static float lengthIn(string file)
		{
			float length;
			string text = File.ReadAllText(file).Trim();
			return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out length) && length > 0f ? length : 1f;
		}

		internal static Object blankAsset(Type type, string name)
		{
			Object asset;
			if (type == typeof(Object) || type == typeof(GameObject)) {
				asset = new GameObject(name, false);
			} else if (type == typeof(Texture)) {
				asset = new Texture2D();
			} else {
				asset = (Object)Activator.CreateInstance(type, true);
			}
			asset.name = name;
			return asset;
		}

		//---------------------------------------------------------------- the frame loop

		public static void runFrames(int count)
		{
			for (int i = 0; i < count; i++) frame();
		}

		// Runs frames until the condition holds; false when it still doesn't after maxFrames.
		public static bool runUntil(Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++) {
				if (condition()) return true;
				frame();
			}
			return condition();
		}

		private static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in allObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.awoken) list.Add(mb);
				}
			}
			return list;
		}

		private static bool running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// The frame calls no FixedUpdate and steps no physics, so it sends no collision or trigger
		/// messages, unlike Unity's loop.
		/// </summary>
		public static void frame()
		{
			Time._frameCount++;
			Time._time += FRAME_TIME;
			if (inputSteps.Count > 0) {
				InputStep s = inputSteps.Dequeue();
				Input.mouseDown = s.down;
				Input.mouseUp = s.up;
				Input.mouseHeld = s.held;
				Input._mousePosition = s.position;
			}
			foreach (MonoBehaviour mb in behaviours()) {
				if (mb.started || !running(mb)) continue;
				mb.started = true;
				object r = callMethod(mb, "Start");
				if (r is IEnumerator) startCoroutine(mb, (IEnumerator)r, "Start");
			}
			foreach (MonoBehaviour mb in behaviours()) {
				if (mb.started && running(mb)) callMethod(mb, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray()) {
				if (!co.done && ready(co)) step(co);
			}
			coroutines.RemoveAll(co => co.done);
			foreach (GameObject go in allObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Animation a in go.GetComponents<Animation>()) {
					if (a.enabled) a.tick(Time.deltaTime);
				}
			}
			foreach (MonoBehaviour mb in behaviours()) {
				if (mb.started && running(mb)) callMethod(mb, "LateUpdate");
			}
			// As Unity, OnGUI runs once for each event of the frame: a key let go, then the layout
			// and the repaint.
			List<EventType> events = new List<EventType> { EventType.Layout, EventType.Repaint };
			if (Input.keyUp != KeyCode.None) events.Insert(0, EventType.KeyUp);
			foreach (EventType e in events) {
				guiEvent = e;
				guiButtons = new List<string>();
				guiLabels = new List<string>();
				foreach (MonoBehaviour mb in behaviours()) {
					if (mb.started && running(mb)) callMethod(mb, "OnGUI");
				}
			}
			guiPressed = null;
			foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray()) {
				if (p.Value > Time.time + 1e-4f) continue;
				pendingDestroys.Remove(p);
				destroyNow(p.Key);
			}
			Input.keyUp = KeyCode.None;
			if (inputSteps.Count == 0) {
				Input.mouseDown = false;
				Input.mouseUp = false;
			}
		}

		//---------------------------------------------------------------- the driver's input

		// Taps a button as NGUI does: OnPress(true), OnPress(false) and OnClick to the object, which
		// must be active and have an enabled collider.
		public static bool tap(string path)
		{
			GameObject go = find(path);
			if (go == null) {
				writeLog("tap: no active object ", path);
				return false;
			}
			Collider col = go.GetComponent<Collider>();
			if (col == null || !col.enabled) {
				writeLog("tap: not a live button: ", path);
				return false;
			}
			sendMessage(go, "OnPress", true, true, SendMessageOptions.DontRequireReceiver);
			sendMessage(go, "OnPress", false, true, SendMessageOptions.DontRequireReceiver);
			sendMessage(go, "OnClick", null, false, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		// Types text into the label of an input: the object's own text, else its first child label (or
		// a number into a slider).
		public static bool type(string path, string text)
		{
			GameObject go = find(path);
			if (go == null) {
				writeLog("type: no active object ", path);
				return false;
			}
			foreach (Transform t in preorder(go.transform)) {
				foreach (Component c in t.gameObject.components) {
					// A slider takes the number as its value, as a drag of its thumb would set it.
					PropertyInfo v = c.GetType().GetProperty("sliderValue");
					if (v != null) {
						v.SetValue(c, float.Parse(text, CultureInfo.InvariantCulture));
						return true;
					}
					PropertyInfo p = c.GetType().GetProperty("text");
					if (p != null && p.PropertyType == typeof(string) && p.CanWrite) {
						p.SetValue(c, text);
						sendMessage(t.gameObject, "OnInput", text, true, SendMessageOptions.DontRequireReceiver);
						return true;
					}
				}
			}
			writeLog("type: no label under ", path);
			return false;
		}

		// A touch at a screen point: down on the next frame, up on the one after.
		public static void touch(Vector3 position)
		{
			drag(position, position, 0);
		}

		// Presses at from, moves to "to" over the given frames, and lets go there.
		public static void drag(Vector3 from, Vector3 to, int frames)
		{
			InputStep s = new InputStep();
			s.down = true;
			s.held = true;
			s.position = from;
			inputSteps.Enqueue(s);
			for (int i = 1; i <= frames; i++) {
				s = new InputStep();
				s.held = true;
				s.position = Vector3.Lerp(from, to, (float)i / frames);
				inputSteps.Enqueue(s);
			}
			s = new InputStep();
			s.up = true;
			s.position = to;
			inputSteps.Enqueue(s);
		}

		public static void pressKey(KeyCode key)
		{
			Input.keyUp = key;
		}

		// GUI.Button with this text answers true in the next OnGUI pass.
		public static void pressGuiButton(string text)
		{
			guiPressed = text;
		}

		//---------------------------------------------------------------- the screen as text

		public static string screen()
		{
			StringBuilder b = new StringBuilder();
			foreach (GameObject root in roots.ToArray()) {
				if (root.activeInHierarchy) print(b, root.transform, 0);
			}
			if (guiButtons.Count > 0) b.Append("GUI buttons: ").Append(string.Join(" | ", guiButtons)).Append('\n');
			if (guiLabels.Count > 0) b.Append("GUI labels: ").Append(string.Join(" | ", guiLabels)).Append('\n');
			return b.ToString();
		}

		private static void print(StringBuilder b, Transform t, int depth)
		{
			GameObject go = t.gameObject;
			if (go.destroyed || !go._activeSelf) return;
			b.Append(' ', depth * 2).Append(go.name);
			foreach (Component c in go.components) {
				if (c.destroyed) continue;
				Type type = c.GetType();
				if (type.Name == "UILabel" || type.Name == "TextMesh" || type.Name == "UIInput") {
					object text = type.GetProperty("text") != null ? type.GetProperty("text").GetValue(c) : type.GetField("text").GetValue(c);
					if (type.Name != "UIInput") b.Append(" \"").Append(text).Append('"');
				}
				PropertyInfo sprite = type.GetProperty("spriteName");
				if (sprite != null) b.Append(" [").Append(sprite.GetValue(c)).Append(']');
				PropertyInfo slider = type.GetProperty("sliderValue");
				if (slider != null) b.Append(" <").Append(slider.GetValue(c)).Append('>');
				if (c is Collider) b.Append(((Collider)c).enabled ? " (button)" : " (disabled)");
			}
			b.Append('\n');
			foreach (Transform child in t.children.ToArray()) print(b, child, depth + 1);
		}
	}
}
