// Stand-in for the engine's render, sound and camera components and assets (UnityEngine): they
// only hold the values the scripts set and read. Nothing is drawn or played; art is a blank
// placeholder.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material () { }

		public Material (Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[])verts.Clone (); } set { verts = (Vector3[])value.Clone (); } }

		public Bounds bounds {
			get {
				if (verts.Length == 0)
					return new Bounds ();
				Vector3 min = verts [0], max = verts [0];
				foreach (Vector3 v in verts)
					for (int i = 0; i < 3; i++) {
						min [i] = System.Math.Min (min [i], v [i]);
						max [i] = System.Math.Max (max [i], v [i]);
					}
				return new Bounds ((min + max) / 2, max - min);
			}
		}

		public void RecalculateNormals () { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		[System.NonSerialized] bool own;

		/// Each renderer gets its own copy of its material on the first read.
		public Material material {
			get {
				if (!own && shared != null)
					shared = new Material (shared);
				own = true;
				return shared;
			}
			set {
				shared = value;
				own = true;
			}
		}

		public Material sharedMaterial { get { return shared; } set { shared = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play (bool withChildren) { isPlaying = true; }
		public void Stop (bool withChildren) { isPlaying = false; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float[] layerCullDistances = new float[32];

		/// The first enabled camera tagged MainCamera on an active object.
		public static Camera main {
			get {
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.Live && g.activeInHierarchy) {
						Camera c = g.GetComponent<Camera> ();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}
	}
}
