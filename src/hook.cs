/*
 * Attaches a container to the crane hook on trigger contact, but only when the bucket is empty,
 * the joystick is centred and the holder slider rounds to 0. It connects the container's child
 * Joint to jointTarget, moves the helper bone under the container, marks the bucket filled, hides
 * the marker and stores the container height in main. ReturnHelperBone restores the bone's parent
 * and the local position saved in Start.
 */
using UnityEngine;

public class hook : MonoBehaviour {

	public Main main;
	public Rigidbody jointTarget;
	public Joint jt;
	public Transform helpBoneTransform;
	public Transform pseudoCargoTransform;
	Vector3 helpBoneLocalPosition;
	public Container container;

	// Use this for initialization
	void Start () {
		if (main == null) {
			main = GetComponentInParent<Main>();
		}
		pseudoCargoTransform = helpBoneTransform.parent;
		helpBoneLocalPosition = helpBoneTransform.localPosition;
	}

	void OnTriggerEnter( Collider coll ) {
		Debug.Log("Hook has triggered with "+coll.gameObject.name);
		if( coll.transform.tag == "Container" && !main.bucket_filled && main.crane_joystick.input == Vector2.zero && Mathf.Round(main.holder_slider.value) == 0) {
			Rigidbody rb = coll.GetComponent<Rigidbody>();
			jt = rb.GetComponentInChildren<Joint>();
			jt.connectedBody = jointTarget;
			helpBoneTransform.parent = rb.transform;
			main.bucket_filled = true;
			container = coll.GetComponent<Container>();
			if( container.marker != null ) {
				container.marker.SetActive(false);
			}
			main.minContainerY = container.height;
		}
	}

	public void ReturnHelperBone() {
		helpBoneTransform.parent = pseudoCargoTransform;
		helpBoneTransform.localPosition = helpBoneLocalPosition;
	}
}
