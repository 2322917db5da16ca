// Stand-in for the engine's input and immediate-mode GUI (UnityEngine): axes, keys, touches and
// mouse button 0 as the host sets them, and GUI sliders that follow the mouse. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None,
		U = 117
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static List<Touch> list = new List<Touch> ();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static Vector3 mouse;
		internal static bool held, pressed, released;

		public static bool multiTouchEnabled { get; set; }

		public static float GetAxis (string name)
		{
			float v;
			return axes.TryGetValue (name, out v) ? v : 0;
		}

		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }

		public static int touchCount { get { return list.Count; } }
		public static Touch GetTouch (int index) { return list [index]; }
		public static Touch[] touches { get { return list.ToArray (); } }

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is tracked here, so any other button always reads false; Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && released; }

		/// Host: puts fingers at these screen points (y from the bottom); none lifts them all.
		internal static void SetTouches (Vector2[] points)
		{
			List<Touch> next = new List<Touch> ();
			for (int i = 0; i < points.Length; i++) {
				Touch t = new Touch { position = points [i], phase = TouchPhase.Began };
				if (i < list.Count && list [i].phase != TouchPhase.Ended) {
					t.deltaPosition = points [i] - list [i].position;
					t.phase = t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				next.Add (t);
			}
			for (int i = points.Length; i < list.Count; i++) {
				Touch t = list [i];
				t.phase = TouchPhase.Ended;
				t.deltaPosition = Vector2.zero;
				next.Add (t);
			}
			list = next;
		}

		internal static void SetMouse (Vector2 position, bool down)
		{
			mouse = position;
			pressed |= down && !held;
			released |= !down && held;
			held = down;
		}

		internal static void EndFrame ()
		{
			keysDown.Clear ();
			pressed = released = false;
			list.RemoveAll (t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < list.Count; i++) {
				Touch t = list [i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				list [i] = t;
			}
		}
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public class GUIStyle { }

	public static class GUI
	{
		public static void DrawTexture (Rect position, Texture image) { }
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) { }

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			return Slide (position, value, leftValue, rightValue, (Input.mouse.x - position.x) / position.width);
		}

		public static float VerticalSlider (Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			return Slide (position, value, topValue, bottomValue, (Screen.height - Input.mouse.y - position.y) / position.height);
		}

		static float Slide (Rect r, float value, float a, float b, float share)
		{
			if (Input.held && r.Contains (new Vector2 (Input.mouse.x, Screen.height - Input.mouse.y)))
				return a + (b - a) * share;
			return a < b ? Mathf.Clamp (value, a, b) : Mathf.Clamp (value, b, a);
		}
	}
}
