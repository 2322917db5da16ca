// Host-only members, not engine API: what the example host and the tests use to play the part of
// the engine's editor and player (scenes, frames, screen, player settings, layers, input, prefabs).
using System;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
	public static class Host
	{
		public static bool echo;
		public static List<string> lines = new List<string> ();
		public static List<Exception> errors = new List<Exception> ();

		/// Clears the whole world, saved prefs, input, time and the SDK stand-ins.
		public static void Reset ()
		{
			foreach (GameObject g in Engine.objects.ToArray ())
				if (g.transform.parent == null)
					Object.DestroyImmediate (g);
			Engine.objects.Clear ();
			Engine.behaviours.Clear ();
			Engine.coroutines.Clear ();
			Engine.invokes.Clear ();
			Engine.doomed.Clear ();
			Engine.scenes.Clear ();
			Engine.pendingLoad = null;
			Engine.loadedLevel = -1;
			Engine.timeScale = 1;
			Engine.scaledTime = Engine.fixedTime = Engine.fixedAcc = 0;
			Physics.pairs.Clear ();
			PlayerPrefs.DeleteAll ();
			Input.axes.Clear ();
			Input.list.Clear ();
			Input.keysDown.Clear ();
			Input.SetMouse (Vector2.zero, false);
			AudioListener.volume = 1;
			CrossPlatformInputManager.axes.Clear ();
			Heyzap.AdUnit.ResetAll ();
			lines.Clear ();
			errors.Clear ();
			Seed (0);
		}

		public static void Scene (int index, string name, Action build) { Engine.scenes [index] = new KeyValuePair<string, Action> (name, build); }

		/// Loads a scene at once, as the player does with the first scene.
		public static void Load (int index) { Engine.Load (index); }

		public static void Frame () { Engine.Frame (); }

		/// Runs frames of 1/60 s of unscaled time.
		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds * 60); i > 0; i--)
				Engine.Frame ();
		}

		public static void SetScreen (int width, int height)
		{
			Screen.w = width;
			Screen.h = height;
		}

		public static void SetBundleIdentifier (string id) { Application.bundle = id; }

		public static void SetLayer (int index, string name) { LayerMask.layers [name] = index; }

		public static void Seed (int seed) { Random.rng = new System.Random (seed); }

		public static void Axis (string name, float value)
		{
			Input.axes [name] = value;
			CrossPlatformInputManager.SetAxis (name, value);
		}

		public static void Key (KeyCode key) { Input.keysDown.Add (key); }

		/// Fingers at these screen points (y from the bottom); none lifts them.
		public static void Touch (params Vector2[] points) { Input.SetTouches (points); }

		public static void Mouse (Vector2 position, bool down) { Input.SetMouse (position, down); }

		/// An object outside the scene that Instantiate copies; its scripts get no messages.
		public static GameObject Prefab (string name)
		{
			GameObject g = new GameObject (name);
			g.prefab = true;
			return g;
		}

		/// A UI object with a RectTransform.
		public static GameObject UIObject (string name) { return new GameObject (name, new RectTransform ()); }

		/// The first scene object of that name, active or not.
		public static GameObject Find (string name)
		{
			GameObject found = GameObject.Find (name);
			if (found == null)
				found = Engine.objects.Find (g => g.name == name && g.Live);
			return found;
		}
	}
}
