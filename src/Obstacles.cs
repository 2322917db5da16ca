/*
 * Calls Main.Lose when an object tagged Container or ContainerStay touches this obstacle. A
 * collision counts only above a relative speed of 1, while any trigger entry counts.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour {
	public Main main;
	// Use this for initialization
	void Start () {
		// Falls back to the first Main found in the scene when none is assigned.
		if (main == null) {
			main = FindObjectOfType<Main>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision clsn) {
		Debug.Log ("Obstacle " + gameObject.name + " has got collision with " + clsn.gameObject.name);
		if (clsn.gameObject.tag == "Container" || clsn.gameObject.tag == "ContainerStay") {
			if(clsn.relativeVelocity.magnitude>1){
				Debug.Log ("velo = "+clsn.relativeVelocity.magnitude);
				main.Lose ();
			}
		}
	}

	void OnTriggerEnter(Collider other){
		Debug.Log ("Obstacle " + gameObject.name + " has triggered with " + other.gameObject.name);
		if (other.gameObject.tag == "Container" || other.gameObject.tag == "ContainerStay") {
			main.Lose ();
		}
	}
}
