/*
 * Spawns only the first prefab of prefabsToInitialize at start; an empty array throws.
 */
using UnityEngine;

public class BB_Initializer : MonoBehaviour
{
	public GameObject[] prefabsToInitialize;

	void Start ()
	{
		Instantiate (prefabsToInitialize [0]);
	}

	void Update ()
	{
	}
}
