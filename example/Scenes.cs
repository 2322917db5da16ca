// The example scenes of the four games, built as the engine would load them: objects named as the
// scripts look them up, wired and placed so that each job can be played with the host's commands.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// Registers the scenes of one game; false for an unknown game.
	public static bool Register (string game)
	{
		Host.SetScreen (1000, 800);
		switch (game) {
		case "towers":
			Towers ();
			return true;
		case "bridges":
			Bridges ();
			return true;
		case "port":
			Port ();
			return true;
		case "farm":
			Farm ();
			return true;
		}
		return false;
	}

	static GameObject Go (string name, Transform parent, float x, float y, float z)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	static GameObject Go (string name, Transform parent = null)
	{
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent, false);
		return g;
	}

	static BoxCollider Box (GameObject g, float sx, float sy, float sz, bool trigger)
	{
		BoxCollider b = g.AddComponent<BoxCollider> ();
		b.size = new Vector3 (sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	static Rigidbody Body (GameObject g, bool kinematic)
	{
		Rigidbody rb = g.AddComponent<Rigidbody> ();
		rb.isKinematic = kinematic;
		return rb;
	}

	/// A box mesh of that size around its origin.
	static Mesh Cube (float sx, float sy, float sz)
	{
		Mesh m = new Mesh ();
		Vector3[] v = new Vector3[8];
		for (int i = 0; i < 8; i++)
			v [i] = new Vector3 ((i & 1) == 0 ? -sx / 2 : sx / 2, (i & 2) == 0 ? -sy / 2 : sy / 2, (i & 4) == 0 ? -sz / 2 : sz / 2);
		m.vertices = v;
		return m;
	}

	/// A visible solid: the mesh, a renderer with the material, and a box collider that fits the mesh.
	static GameObject Solid (string name, Transform parent, Vector3 position, Mesh mesh, Material material)
	{
		GameObject g = Go (name, parent, position.x, position.y, position.z);
		g.AddComponent<MeshFilter> ().mesh = mesh;
		g.AddComponent<MeshRenderer> ().sharedMaterial = material;
		g.AddComponent<BoxCollider> ();
		return g;
	}

	static Material Mat (string name) { return new Material { name = name }; }

	static Text Label (string name, Transform parent, string text = "")
	{
		Text t = Host.UIObject (name).AddComponent<Text> ();
		t.transform.SetParent (parent, false);
		t.text = text;
		return t;
	}

	static GameObject Panel (string name, Transform parent, bool active)
	{
		GameObject g = Host.UIObject (name);
		g.transform.SetParent (parent, false);
		g.SetActive (active);
		return g;
	}
}
