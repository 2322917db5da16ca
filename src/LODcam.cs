using UnityEngine;

/// <summary>
/// Copies its per-layer cull distances onto the main camera every frame.
/// </summary>
public class LODcam : MonoBehaviour
{
	public float[] lodDistances = new float[32];

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// One entry per layer, 32 in all; 0 means that layer uses the far plane.
		Camera.main.layerCullDistances = lodDistances;
	}

}
