using UnityEngine;

/// <summary>
/// Digs craters into the terrain it sits on. Every change is recorded in LevelInfo.deforms and
/// made again in Start, so holes survive a reload of the scene.
/// </summary>
public class TerrainDeformer : MonoBehaviour {

	// Crater depth at its centre, in world units.
	public float depth = 1.0f;

	void Start () {
		foreach (LevelInfo.Deform d in LevelInfo.deforms)
		{
			Deform(d.position, d.radius, d.dig);
		}
	}

	public void DestroyTerrain (Vector3 point, float radius, bool dig) {
		LevelInfo.Deform d = new LevelInfo.Deform();
		d.position = point;
		d.radius = radius;
		d.dig = dig;
		LevelInfo.deforms.Add(d);
		Deform(point, radius, dig);
	}

	/// <summary>
	/// Lowers (dig) or raises the heights within radius of point, deepest at the point and
	/// fading to nothing at the rim.
	/// </summary>
	void Deform (Vector3 point, float radius, bool dig) {
		TerrainData data = GetComponent<Terrain>().terrainData;
		int res = data.heightmapResolution;
		Vector3 size = data.size;
		Vector3 origin = transform.position;
		float[,] heights = data.GetHeights(0, 0, res, res);
		for (int z = 0; z < res; z++)
		{
			for (int x = 0; x < res; x++)
			{
				Vector3 cell = new Vector3(origin.x + size.x * x / (res - 1), point.y, origin.z + size.z * z / (res - 1));
				float share = 1 - (cell - point).magnitude / radius;
				if (share > 0)
				{
					float change = depth * share / size.y;
					heights[z, x] = Mathf.Clamp01(heights[z, x] + (dig ? -change : change));
				}
			}
		}
		data.SetHeights(0, 0, heights);
	}
}
