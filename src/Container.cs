/*
 * Prepares a carryable container at start: it finds a child named Marker and frees its joint by
 * pointing the joint at a temporary rigidbody that is destroyed. If no collider was assigned, it
 * takes its own and, when that is a box, uses the box's z size as its height.
 */
using UnityEngine;

public class Container : MonoBehaviour
{
    public GameObject marker;
    Joint jt;
    public bool isCollided;
    public Collider coll;
    public float height = 1;

	void Start()
	{
		if(marker == null)
		{
			Transform m =transform.FindChild("Marker");
			if(m!= null)
			{
				marker = m.gameObject;
			}
		}
		if(jt == null)
		{
			jt = GetComponent<Joint>();
		}
		if(jt != null)
		{
			GameObject attachPoint = new GameObject("Attachment Point");
			Rigidbody attachRb = attachPoint.AddComponent<Rigidbody>();
			jt.connectedBody = attachRb;
			Destroy(attachPoint);
			// Nudges the object 0.01 units along its own up axis, since Translate works in local
			// space by default.
			transform.Translate(Vector3.up*0.01f);
		}
		if(coll == null)
		{
			coll = GetComponent<Collider>();
			if( coll is BoxCollider)
			{
				// For example, a 1x1x3 box gives a height of 3; any other collider type keeps the
				// default of 1.
				height = (coll as BoxCollider).size.z;
			}
		}
	}
}
