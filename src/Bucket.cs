/*
 * Tracks whether this collider overlaps one tagged DiggingPlace, and on every physics step of that
 * overlap asks the Main component on a parent to Dig it.
 */
using UnityEngine;

public class Bucket : MonoBehaviour {
	
	public bool in_place = false;
	public GameObject ground_model;
	public GameObject bricks_model;
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter(Collider coll) {
		if (coll.tag =="DiggingPlace")
		{
			in_place = true;
			
		}
	}
	
	public void OnTriggerStay(Collider coll)
	{
		if (coll.tag =="DiggingPlace")
			GetComponentInParent<Main>().Dig(coll.gameObject);
	}
	
	public void OnTriggerExit(Collider coll) {
		if (coll.tag =="DiggingPlace")
		{
			in_place = false;
			
		}
	}
	
}
