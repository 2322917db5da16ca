/*
 * Drives a dig spot. Its highlight is kept turned away from the camera and shown only when the
 * object named Excavator is more than 15 units away. When a collider tagged "bucket" enters, the
 * spot flags that bucket as in place, or, for brick spots, deactivates itself. While the bucket
 * stays inside a plain spot, Main.Dig is called every physics step.
 */
using UnityEngine;

public class DigPlace : MonoBehaviour {
	
	public GameObject highlight;
    public bool bricks = false;

	void Update () {
		highlight.transform.rotation = Quaternion.LookRotation(highlight.transform.position - Camera.main.transform.position);
        highlight.active = Vector3.Distance(GameObject.Find("Excavator").transform.position, this.transform.position) > 15F;
	}

	void OnTriggerEnter(Collider coll)
    {
		if(coll.tag == "bucket") 
        {
            if (bricks == false)
            {
                coll.GetComponent<Bucket>().in_place = true;
            }
            else
            {
                gameObject.active = false;
            }
		}
	}

	void OnTriggerStay(Collider coll)
    {
		if(coll.tag == "bucket") 
        {
            if (bricks == false)
            {
                // Main is looked up on the bucket's parents, so the bucket must sit under the
                // object that carries Main.
                coll.transform.GetComponentInParent<Main>().Dig(gameObject);
            }
		}
	}

	void OnTriggerExit(Collider coll)
    {
        if(coll.tag == "bucket") {
            // This clears in_place on exit for brick spots as well.
            coll.GetComponent<Bucket>().in_place = false;
        }
	}
	 
}
