// Stand-in for the engine's player loop (UnityEngine): messages found by name, Awake/OnEnable/Start,
// the frame with fixed steps, coroutines and Invoke in scaled time, Instantiate and Destroy, and
// scene loading by index and name. The host (Host.cs) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>
		/// Every frame here advances exactly 1/60 s, scaled by timeScale; Unity measures each
		/// frame's real length, so its deltaTime varies from frame to frame.
		/// </summary>
		internal const float Dt = 1f / 60f, FixedDt = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>> ();
		internal static object pendingLoad;
		internal static int loadedLevel = -1, frameCount;
		internal static string loadedLevelName = "";
		internal static bool building, inFixed;
		internal static float timeScale = 1, frameDelta;
		internal static double scaledTime, fixedTime, fixedAcc;
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>> ();

		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal float rate;
		}

		static MethodInfo Method (Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue (type, out byName))
				methods [type] = byName = new Dictionary<string, MethodInfo> ();
			MethodInfo m;
			if (!byName.TryGetValue (name, out m)) {
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters ().Length <= 1 && !mi.IsAbstract) {
							m = mi;
							break;
						}
				byName [name] = m;
			}
			return m;
		}

		internal static bool Call (MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method (b.GetType (), name);
			if (m == null)
				return false;
			try {
				object[] args = null;
				if (m.GetParameters ().Length == 1) {
					Type p = m.GetParameters () [0].ParameterType;
					args = new [] { p.IsInstanceOfType (arg) ? arg : arg != null ? Convert.ChangeType (arg, p) : p.IsValueType ? Activator.CreateInstance (p) : null };
				}
				IEnumerator routine = m.Invoke (b, args) as IEnumerator;
				if (routine != null)
					StartCoroutine (b, routine);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			} catch (Exception e) {
				Report (e);
			}
			return true;
		}

		internal static bool Send (MonoBehaviour b, string name, object arg)
		{
			return !b.destroyed && Call (b, name, arg);
		}

		internal static void Report (Exception e)
		{
			Host.errors.Add (e);
			Debug.Print ("Exception: " + e);
		}

		static bool Runs (MonoBehaviour b)
		{
			return b.awoken && b.enabled && !b.destroyed && b.go.Live && b.go.activeInHierarchy;
		}

		static void Wake (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.enabled && !b.destroyed)
				Call (b, "OnEnable");
		}

		internal static void Added (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			behaviours.Add (b);
			if (!building && c.go.Live && c.go.activeInHierarchy)
				Wake (b);
		}

		internal static void Activated (GameObject g, bool on)
		{
			if (building || !g.Live)
				return;
			foreach (Component c in g.components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && on)
					Wake (b);
				else if (b != null && b.awoken && b.enabled)
					Call (b, "OnDisable");
			}
			foreach (Transform t in g.transform.children.ToArray ())
				if (t.gameObject.activeSelf)
					Activated (t.gameObject, on);
		}

		internal static GameObject Clone (GameObject original, Action<Transform> place)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<MonoBehaviour> made = new List<MonoBehaviour> ();
			GameObject copy = CopyTree (original.transform, null, map, made);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component)
					CopyFields (kv.Key, kv.Value, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			if (place != null)
				place (copy.transform);
			foreach (MonoBehaviour b in made) {
				behaviours.Add (b);
				if (b.go.activeInHierarchy)
					Wake (b);
			}
			return copy;
		}

		static GameObject CopyTree (Transform src, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> made)
		{
			GameObject o = src.gameObject, g = new GameObject (o.name, (Transform)Activator.CreateInstance (src.GetType ()));
			g.tag = o.tag;
			g.layer = o.layer;
			g.self = o.self;
			map [o] = g;
			map [src] = g.transform;
			foreach (Component c in o.components)
				if (c != src && !c.destroyed) {
					Component n = (Component)Activator.CreateInstance (c.GetType ());
					n.go = g;
					g.components.Add (n);
					map [c] = n;
					if (n is MonoBehaviour)
						made.Add ((MonoBehaviour)n);
				}
			if (parent != null) {
				g.transform._parent = parent;
				parent.children.Add (g.transform);
			}
			foreach (Transform child in src.children)
				CopyTree (child, g.transform, map, made);
			return g;
		}

		static void CopyFields (Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType (); t != typeof(Object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined (typeof(NonSerializedAttribute), false) && (engine || f.IsPublic || f.IsDefined (typeof(SerializeField), false)))
						f.SetValue (dst, CloneValue (f.GetValue (src), map));
			}
		}

		static object CloneValue (object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object m;
			if (!ReferenceEquals (o, null))
				return map.TryGetValue (o, out m) ? m : o;
			Array a = v as Array;
			if (a != null) {
				Array n = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue (CloneValue (a.GetValue (i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType ().IsGenericType) {
				IList n = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object e in l)
					n.Add (CloneValue (e, map));
				return n;
			}
			// Any other reference, such as an instance of a plain serializable class, ends up
			// shared by the original and the copy; Unity serializes such fields and gives the
			// clone its own instance.
			return v;
		}

		internal static void Destroy (Object obj, bool now)
		{
			if (ReferenceEquals (obj, null) || obj.destroyed)
				return;
			if (now)
				Remove (obj);
			else if (!doomed.Contains (obj))
				doomed.Add (obj);
		}

		static void Remove (Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject g = obj as GameObject;
			if (g != null) {
				foreach (Transform t in g.transform.children.ToArray ())
					Remove (t.gameObject);
				foreach (Component c in g.components.ToArray ())
					Remove (c);
				if (g.transform._parent != null)
					g.transform._parent.children.Remove (g.transform);
				g.destroyed = true;
				objects.Remove (g);
				return;
			}
			Component comp = (Component)obj;
			MonoBehaviour b = comp as MonoBehaviour;
			// Only OnDestroy is sent here; Unity first sends OnDisable to a behaviour that was
			// enabled on an active object.
			if (b != null && b.awoken)
				Call (b, "OnDestroy");
			comp.destroyed = true;
			if (!(comp is Transform))
				comp.go.components.Remove (comp);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (co);
			Step (co);
			return co;
		}

		static void Step (Coroutine co)
		{
			bool more;
			try {
				more = co.routine.MoveNext ();
			} catch (Exception e) {
				Report (e);
				more = false;
			}
			if (!more) {
				coroutines.Remove (co);
				return;
			}
			WaitForSeconds w = co.routine.Current as WaitForSeconds;
			co.frame = frameCount;
			// Only WaitForSeconds waits on time here, and any other yielded value, a nested
			// Coroutine included, resumes on the next frame; Unity waits for a yielded coroutine
			// to finish.
			co.until = w != null ? scaledTime + w.seconds : 0;
		}

		internal static void Invoke (MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add (new Invocation { owner = owner, method = method, due = scaledTime + time, rate = rate });
		}

		static void RunDue ()
		{
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
					coroutines.Remove (co);
				else if (co.frame < frameCount && scaledTime + 1E-06 >= co.until)
					Step (co);
			}
			foreach (Invocation inv in invokes.ToArray ()) {
				if (inv.owner.destroyed)
					invokes.Remove (inv);
				else if (scaledTime + 1E-06 >= inv.due) {
					if (inv.rate < 0)
						invokes.Remove (inv);
					else
						inv.due += inv.rate;
					Call (inv.owner, inv.method);
				}
			}
		}

		static void Each (string message)
		{
			int n = behaviours.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour b = behaviours [i];
				if (b.started && Runs (b))
					Call (b, message);
			}
		}

		internal static void Frame ()
		{
			frameCount++;
			frameDelta = Dt * timeScale;
			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour b = behaviours [i];
				if (!b.started && Runs (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			inFixed = true;
			fixedAcc += Dt * timeScale;
			while (fixedAcc >= FixedDt - 1E-07) {
				fixedAcc -= FixedDt;
				fixedTime += FixedDt;
				Each ("FixedUpdate");
				Physics.Step ();
			}
			inFixed = false;
			scaledTime += frameDelta;
			Each ("Update");
			RunDue ();
			Each ("LateUpdate");
			// OnGUI runs once per frame here; Unity calls it once per GUI event, so at least twice
			// a frame.
			Each ("OnGUI");
			foreach (Object o in doomed.ToArray ())
				Remove (o);
			doomed.Clear ();
			behaviours.RemoveAll (b => b.destroyed);
			Input.EndFrame ();
			if (pendingLoad != null) {
				object level = pendingLoad;
				pendingLoad = null;
				Load (level);
			}
		}

		internal static void Load (object level)
		{
			int index = -1;
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
				if (level.Equals (s.Key) || level.Equals (s.Value.Key))
					index = s.Key;
			if (index < 0) {
				Debug.LogError ("Level '" + level + "' couldn't be loaded");
				return;
			}
			foreach (GameObject g in objects.ToArray ())
				if (g.transform._parent == null && !g.kept)
					Remove (g);
			behaviours.RemoveAll (b => b.destroyed);
			Physics.pairs.Clear ();
			loadedLevel = index;
			loadedLevelName = scenes [index].Key;
			int first = behaviours.Count;
			building = true;
			try {
				scenes [index].Value ();
			} finally {
				building = false;
			}
			for (int i = first; i < behaviours.Count; i++) {
				MonoBehaviour b = behaviours [i];
				if (!b.awoken && !b.destroyed && b.go.Live && b.go.activeInHierarchy)
					Wake (b);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.inFixed ? Engine.FixedDt : Engine.frameDelta; } }
		public static float unscaledDeltaTime { get { return Engine.Dt; } }
		public static float fixedDeltaTime { get { return Engine.FixedDt; } }
		public static float fixedTime { get { return (float)Engine.fixedTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public static class Application
	{
		internal static string bundle = "";

		/// <summary>
		/// Always false here, as in a player build; Unity returns true when running in the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string bundleIdentifier { get { return bundle; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		public static void LoadLevel (int index) { Engine.pendingLoad = index; }
		public static void LoadLevel (string name) { Engine.pendingLoad = name; }
		/// <summary>
		/// Only logs the address; Unity asks the operating system to open it.
		/// </summary>
		public static void OpenURL (string url) { Debug.Print ("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue)
		{
			int v;
			return ints.TryGetValue (key, out v) ? v : defaultValue;
		}
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		/// <summary>
		/// Writes nothing, so values live in memory for this run only; Unity's Save writes the
		/// prefs to persistent storage.
		/// </summary>
		public static void Save () { }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Debug
	{
		internal static void Print (string line)
		{
			Host.lines.Add (line);
			if (Host.echo)
				Console.WriteLine (line);
		}

		public static void Log (object message) { Print (message + ""); }
		public static void LogWarning (object message) { Print ("Warning: " + message); }
		public static void LogError (object message) { Print ("Error: " + message); }
		public static void LogError (object message, Object context) { LogError (message); }
		public static void DrawLine (Vector3 start, Vector3 end) { }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 unless the host sets these; Unity reports the actual screen or
		/// window size.
		/// </summary>
		internal static int w = 1024, h = 768;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}
}
