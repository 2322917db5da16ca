// The host: registers one game's scenes, loads the first, prints every Debug line and plays the
// commands read from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drives Host from text: Main registers the game named on the command line, loads a scene and
/// feeds each standard-input line to Command until end of input. Command splits a line into words
/// and dispatches on the first, turning the rest into Host input calls, SendMessage calls,
/// transform moves or PlayerPrefs writes, with F, Arg and Object converting words. Show and Value
/// print an object's state by reflection over the public instance fields of all its components,
/// recursing into collections.
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		// An unknown game name makes Register return false, which ends with exit code 2.
		if (args.Length == 0 || !Scenes.Register (args [0])) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- <towers|bridges|port|farm> [scene]");
			return 2;
		}
		Host.echo = true;
		Host.Load (args.Length > 1 ? int.Parse (args [1]) : 0);
		string line;
		while ((line = Console.ReadLine ()) != null)
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine ("bad command: " + line + " (" + e.Message + ")");
			}
		return 0;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under every system locale.
	/// </summary>
	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static GameObject Object (string name)
	{
		GameObject g = Host.Find (name);
		if (g == null)
			Console.WriteLine ("no object named " + name);
		return g;
	}

	/// Plays one command line.
	public static void Command (string line)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so runs of
		// spaces count as one.
		string[] a = line.Trim ().Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a [0].StartsWith ("#"))
			return;
		GameObject g;
		switch (a [0]) {
		case "send":
			if ((g = Object (a [1])) == null)
				break;
			// SetActive is called directly: "0" gives false, any other word true.
			if (a [2] == "SetActive")
				g.SetActive (a [3] != "0");
			else
				g.SendMessage (a [2], a.Length < 4 ? null : Arg (a [3]));
			break;
		case "axis":
			Host.Axis (a [1], F (a [2]));
			break;
		case "touch":
			// "touch up" gives no touches; otherwise words pair up as x y, so "touch 10 20 30 40"
			// makes touches at (10,20) and (30,40), and an odd last word is dropped by the integer
			// division.
			Host.Touch (a [1] == "up" ? new Vector2[0] : Enumerable.Range (0, (a.Length - 1) / 2).Select (i => new Vector2 (F (a [1 + 2 * i]), F (a [2 + 2 * i]))).ToArray ());
			break;
		case "mouse":
			Host.Mouse (new Vector2 (F (a [1]), F (a [2])), a [3] == "down");
			break;
		case "key":
			Host.Key ((KeyCode)Enum.Parse (typeof(KeyCode), a [1]));
			break;
		case "drag":
			if ((g = Object (a [1])) != null)
				g.SendMessage ("Drag", new PointerEventData { position = new Vector2 (F (a [2]), F (a [3])) });
			break;
		case "move":
			if ((g = Object (a [1])) != null)
				g.transform.position = new Vector3 (F (a [2]), F (a [3]), F (a [4]));
			break;
		case "pref":
			PlayerPrefs.SetInt (a [1], int.Parse (a [2]));
			break;
		case "wait":
			Host.Run (F (a [1]));
			break;
		case "show":
			if ((g = Object (a [1])) != null)
				Console.WriteLine (Show (g));
			break;
		default:
			Console.WriteLine ("unknown command: " + a [0]);
			break;
		}
	}

	static object Arg (string s)
	{
		int i;
		float f;
		// Integer is tried before float, so "3" arrives as an int and "3.5" as a float; anything
		// else stays a string.
		if (int.TryParse (s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		if (float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return s;
	}

	/// The object's active state, world position and the public fields of its scripts and components.
	public static string Show (GameObject g)
	{
		string s = g.name + " active=" + g.activeInHierarchy + " position=" + g.transform.position;
		foreach (Component m in g.GetComponents<Component> ())
			foreach (FieldInfo f in m.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
				s += "\n  " + m.GetType ().Name + "." + f.Name + " = " + Value (f.GetValue (m));
		return s;
	}

	static string Value (object v)
	{
		if (v is UnityEngine.Object)
			return (UnityEngine.Object)v ? ((UnityEngine.Object)v).name : "null";
		// Strings are IEnumerable too and are excluded so they print whole; other collections
		// print their items in brackets, each through Value again.
		if (v is System.Collections.IEnumerable && !(v is string))
			return "[" + string.Join (", ", ((System.Collections.IEnumerable)v).Cast<object> ().Select (Value)) + "]";
		return v == null ? "null" : Convert.ToString (v, CultureInfo.InvariantCulture);
	}
}
