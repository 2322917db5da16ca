/*
 * Handles pickup and drop for the hook's trigger. Touching the manager's current loose piece
 * attaches it one unit below the hook and sets the hook's Offset to the piece's mesh height.
 * Touching the current target while carrying snaps the piece onto the target's pose, puts it on
 * layer 13, clears Offset and calls PiecePlaced.
 */
using UnityEngine;

public class BB_GrabPiece : MonoBehaviour
{
	public BB_MissionManager MM;
	bool GrabSomething;  
	public BB_HookPosition BBH;
	void Start ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == MM.SinglePiece) {
			Debug.Log ("Finally I grab " + other);
			MM.SinglePiece.transform.position = transform.position + Vector3.down;
			MM.SinglePiece.transform.SetParent (transform);
			GrabSomething = true;
			BBH.Offset = MM.SinglePiece.GetComponent<MeshFilter> ().mesh.bounds.size.y;
			// Layer 0 keeps the carried piece out of the upward ray's layer-13 check in
			// BB_HookPosition.
			MM.SinglePiece.layer = 0;
		}
		if (other.gameObject == MM.Targets [MM.CurrentTarget] && GrabSomething == true) {
			transform.DetachChildren ();
			MM.SinglePiece.transform.position = other.transform.position;
			MM.SinglePiece.transform.rotation = other.transform.rotation;
			GrabSomething = false;
			MM.SinglePiece.layer = 13;
			MM.PiecePlaced ();
			BBH.Offset = 0;

			other.gameObject.layer = 13;
		}	
	}

	void Update ()
	{
	}
}
