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
		rBody.centerOfMass = new Vector3(transform.InverseTransformPoint(target.position).x * transform.localScale.x, 
		                                 transform.InverseTransformPoint(target.position).y * transform.localScale.y, 
		                                 transform.InverseTransformPoint(target.position).z * transform.localScale.z);
		
		// Runs once. For example, a target at local (0,1,0) on an object scaled by 2 gives a
		// centre of mass of (0,2,0).
		enabled = false;
	}
}
