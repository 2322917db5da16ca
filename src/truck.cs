/*
 * Each frame, the highlight is turned to face away from the main camera and shown only while the
 * object named Digger is more than 15 units away.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class truck : MonoBehaviour {

	public Transform ground_model;
	public GameObject brick_model;
	public int drops;
	public int drops_needed;
	public float[] ground_model_stages;
	public GameObject highlight;
	public bool bricks;

	void Update () {
		highlight.transform.rotation = Quaternion.LookRotation(highlight.transform.position - Camera.main.transform.position);

		highlight.active = Vector3.Distance(GameObject.Find("Digger").transform.position,transform.position) > 15;
	}
}
