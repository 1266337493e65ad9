// Stand-in for Unity's engine (the frame loop, messages, coroutines; Time, Screen, Input, SystemInfo, Debug, PlayerPrefs, GL):
// EngineHost is the host's handle on it (the Player and the tests drive frames through it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class EngineHost {
		public static Action<string> Log = Console.WriteLine;
		public static float FrameTime = 1f / 30f;
		static string prefsFile;

		public static void Reset() {
			foreach (GameObject go in Engine.roots) Engine.MarkDestroyed(go);
			Engine.roots.Clear();
			Engine.coroutines.Clear();
			Engine.destroyQueue.Clear();
			Engine.time = Engine.realtime = 0;
			Engine.held = null;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			PlayerPrefs.values.Clear();
			prefsFile = null;
			GL.Records.Clear();
			Social.Reset();
			Screen.SetResolution(480, 800, true);
			Random.seed = 0;
			Input.mousePosition = Vector3.zero;
			Log = Console.WriteLine;
			FrameTime = 1f / 30f;
		}

		// PrefsFile: setting it loads it (a missing file is empty); every change is written through; null keeps prefs in memory only.
		public static string PrefsFile {
			get { return prefsFile; }
			set {
				prefsFile = value;
				PlayerPrefs.Load(value);
			}
		}

		public static void Frame() {
			Time.frameCount++;
			// Each frame lasts exactly FrameTime, unlike Unity, where deltaTime follows the real
			// time the frame took; Time.time therefore moves only as frames run.
			Time.deltaTime = FrameTime;
			Engine.time += Time.deltaTime;
			Engine.realtime += FrameTime;
			GL.Records.Clear();
			foreach (GameObject go in Engine.roots.ToArray()) Engine.Sync(go);
			if (Engine.held != null) Engine.held.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);

			for (int pass = 0; pass < 10; pass++) {
				List<MonoBehaviour> pending = Engine.Behaviours().FindAll(mb => !mb.started && mb.isOn);
				if (pending.Count == 0) break;
				foreach (MonoBehaviour mb in pending) {
					if (mb.started || !mb.isOn || mb.destroyed) continue;
					mb.started = true;
					Engine.Call(mb, "Start", null);
				}
			}
			foreach (MonoBehaviour mb in Engine.Behaviours()) if (mb.started && mb.isOn) Engine.Call(mb, "Update", null);
			Engine.RunCoroutines();
			foreach (MonoBehaviour mb in Engine.Behaviours()) if (mb.started && mb.isOn) Engine.Call(mb, "LateUpdate", null);
			foreach (GameObject go in Engine.LiveObjects()) {
				Camera cam = go.GetComponent<Camera>();
				if (cam != null && cam.enabled)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.isOn) Engine.Call(mb, "OnPostRender", null);
			}
			Engine.RunDestroyQueue();
		}

		// Run: frames until that much game time has passed.
		public static void Run(float seconds) {
			double end = Engine.realtime + seconds - 1e-6;
			while (Engine.realtime < end) Frame();
		}

		public static GameObject NewPrefab(string name) {
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static IList<GameObject> SceneRoots {
			get { return Engine.roots.FindAll(go => !go.asset && !go.destroyed); }
		}

		public static void ApplicationPause(bool paused) {
			foreach (MonoBehaviour mb in Engine.Behaviours()) if (mb.isOn) Engine.Call(mb, "OnApplicationPause", paused);
		}

		public static void MouseDown(GameObject go) {
			Camera cam = Camera.main;
			if (cam != null) Input.mousePosition = cam.WorldToScreenPoint(go.transform.position);
			Engine.held = go;
			go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		public static void MouseUp(GameObject go) {
			Engine.held = null;
			go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		}
	}

	// The engine's inner workings: object lists, life-cycle calls, messages, coroutines, destruction.
	static class Engine {
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static double time, realtime;
		internal static GameObject held;
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		// Every active object of the scene, parents before children.
		internal static List<GameObject> LiveObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots) if (!go.asset) AddLive(go, list);
			return list;
		}
		static void AddLive(GameObject go, List<GameObject> list) {
			if (go.destroyed || !go.activeSelf) return;
			list.Add(go);
			foreach (Transform child in go.transform.children) AddLive(child.gameObject, list);
		}
		internal static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}

		// Sync: Awake / OnEnable for the object's hierarchy as it comes into the live scene.
		internal static void Sync(GameObject go) {
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (go.activeInHierarchy && !mb.awoken) {
					mb.awoken = true;
					Call(mb, "Awake", null);
				}
				bool live = go.activeInHierarchy && !mb.destroyed;
				bool on = live && mb.enabledField;
				if (on && !mb.isOn) {
					mb.isOn = true;
					Call(mb, "OnEnable", null);
				} else if (!on) mb.isOn = false;
				if (mb.wasLive && !live) mb.StopAllCoroutines();
				mb.wasLive = live;
			}
			foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
		}

		// The most derived declaration of that name (public or not) taking one argument or none.
		static MethodInfo[] Methods(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
				if (found.Length > 0) break;
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value, out bool found) {
			MethodInfo[] ms = Methods(mb.GetType(), name);
			MethodInfo pick = null;
			if (value != null) pick = Array.Find(ms, m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (pick == null) pick = Array.Find(ms, m => m.GetParameters().Length == 0);
			if (pick == null && ms.Length > 0) pick = ms[0];
			found = pick != null;
			if (pick == null) return null;
			try {
				object[] args = new object[0];
				if (pick.GetParameters().Length == 1) {
					Type pt = pick.GetParameters()[0].ParameterType;
					object arg = value;
					if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
					else if (!pt.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
					args = new object[] { arg };
				}
				return pick.Invoke(mb, args);
			} catch (Exception e) {
				LogException(e is TargetInvocationException t ? t.InnerException : e);
				return null;
			}
		}

		// Call: a message; an IEnumerator it returns runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string name, object value) {
			object result = Invoke(mb, name, value, out bool found);
			if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
			return found;
		}

		internal static void LogException(Exception e) { EngineHost.Log(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (!owner.gameObject.activeInHierarchy) {
				EngineHost.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = owner, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				LogException(e);
				return;
			}
			c.current = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			c.waitUntil = c.current is WaitForSeconds w ? time + w.seconds : 0;
		}

		static bool Ready(Coroutine c) {
			if (Time.frameCount <= c.yieldFrame || time < c.waitUntil - 1e-6) return false;
			// The whole frame blocks until the download task finishes, unlike Unity, which keeps
			// running frames and resumes the coroutine once the WWW is done.
			if (c.current is WWW www) { www.task?.Wait(); return true; }
			return true;
		}

		internal static void RunCoroutines() {
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && !c.owner.destroyed && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		internal static void QueueDestroy(Object obj, float t) {
			if ((object)obj != null) destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		internal static void RunDestroyQueue() {
			foreach (KeyValuePair<Object, double> e in destroyQueue.ToArray())
				if (time >= e.Value - 1e-6) {
					destroyQueue.Remove(e);
					DestroyNow(e.Key);
				}
		}

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				List<GameObject> all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
				Transform p = go.transform.parentField;
				if (p == null) roots.Remove(go);
				else p.children.Remove(go.transform);
				go.transform.parentField = null;
				MarkDestroyed(go);
			} else if (obj is Component comp && !(obj is Transform)) {
				if (comp is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			} else if (!(obj is Transform)) {
				obj.destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> all) {
			all.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
		}

		internal static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}
	}

	public static class Time {
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen {
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;
		/// <summary>
		/// The fullscreen argument is ignored here, while Unity also switches the display mode with
		/// it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	// Input: the host's taps only (MouseDown / MouseUp); no keys.
	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class SystemInfo {
		/// <summary>
		/// Every run gets one fixed identifier, unlike Unity, which gives an identifier of the
		/// device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "standin-device"; } }
	}

	public static class Debug {
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { EngineHost.Log(Text(message)); }
	}

	// PlayerPrefs: in memory, written through to EngineHost.PrefsFile as lines "i|s <tab> key <tab> value" (\t \n \\ escaped).
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		/// <summary>
		/// Each set rewrites the whole file at once, unlike Unity, which writes PlayerPrefs to disk
		/// on Save or when the app quits.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value; Save(); }

		public static void Save() {
			string file = EngineHost.PrefsFile;
			if (file == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> e in values) {
				string kind = e.Value is int ? "i" : "s";
				sb.Append(kind).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.ToString())).Append('\n');
			}
			File.WriteAllText(file, sb.ToString());
		}

		internal static void Load(string file) {
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else values[key] = text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) {
					sb.Append(s[i]);
					continue;
				}
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	// GL: records what is drawn, one line a call ("Begin 1", "Color RGBA(...)", "Vertex x y z", "End", ...);
	// Records holds the calls since the current frame began.
	public static class GL {
		public const int LINES = 1;
		public const int QUADS = 7;
		public static List<string> Records = new List<string>();

		public static void Begin(int mode) { Records.Add("Begin " + mode); }
		public static void End() { Records.Add("End"); }
		public static void Vertex(Vector3 v) { Vertex3(v.x, v.y, v.z); }
		public static void Vertex3(float x, float y, float z) { Records.Add(string.Format(CultureInfo.InvariantCulture, "Vertex {0} {1} {2}", x, y, z)); }
		public static void Color(Color c) { Records.Add("Color " + c); }
		public static void PushMatrix() { Records.Add("PushMatrix"); }
		public static void PopMatrix() { Records.Add("PopMatrix"); }
	}
}
