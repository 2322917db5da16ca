/*
 * Stretches the rope to the vertical gap down to the hook every frame; with the default
 * multiplier, a gap of 2 gives a y-scale of 20.2.
 */
using UnityEngine;

public class BB_DerekCraneTrosScaler : MonoBehaviour
{
	public GameObject Hook;
	public float multiplier = 10.1f;

	void Start ()
	{
	}

	void Update ()
	{
		transform.localScale = new Vector3 (7.18f, multiplier * (transform.position.y - Hook.transform.position.y), 7.18f);
	}
}
