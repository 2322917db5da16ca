// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and the attributes and yield instructions the scripts use. Not the engine: the
// frame, messages and scene loading live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		[NonSerialized] internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Gone (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b) { return Gone (a) || Gone (b) ? Gone (a) && Gone (b) : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Gone (o); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return id; }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		/// <summary>
		/// Only a GameObject can be cloned here, since anything else fails the cast; Unity also
		/// accepts a component, copies its whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone ((GameObject)original, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone ((GameObject)original, t => { t.position = position; t.rotation = rotation; });
		}

		public static void Destroy (Object obj) { Engine.Destroy (obj, false); }
		public static void DestroyImmediate (Object obj) { Engine.Destroy (obj, true); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
			g.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject g in Engine.objects)
				if (g.Live && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType (c) && !(c is Behaviour && !((Behaviour)c).enabled))
							return c;
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool self = true, kept, prefab;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		internal GameObject (string name, Transform transform)
		{
			this.name = name;
			Engine.objects.Add (this);
			this.transform = transform;
			Attach (transform);
		}

		/// In the scene: not destroyed and not part of a prefab.
		internal bool Live { get { return !destroyed && !transform.root.gameObject.prefab; } }

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			if (value == self)
				return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy)
				Engine.Activated (this, !was);
		}

		internal void Attach (Component c)
		{
			c.go = this;
			components.Add (c);
			Engine.Added (c);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		/// A box collider added here fits the object's mesh, as in the engine.
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			BoxCollider box = c as BoxCollider;
			MeshFilter mf = box == null ? null : GetComponent<MeshFilter> ();
			if (mf != null && mf.mesh != null) {
				box.size = mf.mesh.bounds.size;
				box.center = mf.mesh.bounds.center;
			}
			Attach (c);
			return c;
		}

		public T GetComponent<T> () { return transform.GetComponent<T> (); }
		public T[] GetComponents<T> () { return transform.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return transform.GetComponentInChildren<T> (); }

		public static GameObject Find (string name)
		{
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.Live && g.activeInHierarchy)
					return g;
			return null;
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		public void SendMessage (string methodName, object value)
		{
			bool found = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					found |= Engine.Send ((MonoBehaviour)c, methodName, value);
			if (!found)
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> ()
		{
			foreach (Component c in go.components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T> ()
		{
			List<T> list = new List<T> ();
			foreach (Component c in go.components)
				if (c is T && !c.destroyed)
					list.Add ((T)(object)c);
			return list.ToArray ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.GetComponent<T> ();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T> ()
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : default(T);
		}

		/// Depth first, this object first; inactive objects are left out.
		public T[] GetComponentsInChildren<T> ()
		{
			List<T> list = new List<T> ();
			Collect (transform, list);
			return list.ToArray ();
		}

		static void Collect<T> (Transform t, List<T> list)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			list.AddRange (t.GetComponents<T> ());
			foreach (Transform c in t.children)
				Collect (c, list);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awoken && go.activeInHierarchy && go.Live)
					Engine.Call (m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }

		public void StopAllCoroutines () { Engine.coroutines.RemoveAll (co => co.owner == this); }

		public void Invoke (string methodName, float time) { Engine.Invoke (this, methodName, time, -1); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.Invoke (this, methodName, time, repeatRate); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double until;
		internal int frame;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped here; Unity keeps it in the attribute's public header field.
		/// </summary>
		public HeaderAttribute (string header) { }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class ExecuteInEditMode : Attribute { }
}
