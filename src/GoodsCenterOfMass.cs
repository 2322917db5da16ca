/*
 * Sets the rigidbody's centre of mass once at Start to the target's point in local space scaled by
 * localScale, then disables itself.
 */
using UnityEngine;

public class GoodsCenterOfMass : MonoBehaviour {

	public Transform target;
	public Rigidbody rBody;

	// Use this for initialization
	void Start () {
		if(target == null)
		{
			target = transform;
		}
		
		if(rBody == null)
		{
			rBody = GetComponent<Rigidbody>();
		}
		
		// to find a proper centerOfMass
		Vector3 local = transform.InverseTransformPoint(target.position);
		// For example, local (1,0,0) with scale 2 gives x = 2; the default target, the object
		// itself, gives zero.
		rBody.centerOfMass = new Vector3(local.x * transform.localScale.x, 
		                                 local.y * transform.localScale.y, 
		                                 local.z * transform.localScale.z);
		
		enabled = false;
	}
}
