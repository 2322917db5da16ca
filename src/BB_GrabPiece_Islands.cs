/*
 * Pickup and drop logic for a hook shared by a tower crane and BB_DerekCraneControls. On a grab,
 * the piece is centred on the hook using its mesh bounds scaled by 0.0075, and that scaled height
 * becomes Offset on both controllers. On a drop at the current target, the piece snaps into place,
 * the camera holder is reattached, both offsets return to 0 and PiecePlaced is called.
 */
using UnityEngine;

public class BB_GrabPiece_Islands : MonoBehaviour
{
	public BB_MissionManager_Islands MM;
	bool GrabSomething;  
	public Transform CameraPlaceChildren;
	public BB_TowerCraneControls BB_TCC;
	public BB_DerekCraneControls BB_DCC;

	void Start ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == MM.SinglePiece) {
			Debug.Log ("Finally I grab " + other);
			var bounds = MM.SinglePiece.GetComponent<MeshFilter> ().mesh.bounds;
			MM.SinglePiece.transform.position = transform.position;
			// With a bounds centre of (0, 2, 0), the vector is (0, -4, 0) × 0.0075, so the piece
			// moves 0.03 down in its local space.
			MM.SinglePiece.transform.Translate ((-bounds.center-Vector3.up*bounds.center.y)*0.0075f, Space.Self);  //0.0075 - временная мера (том е для  масштабирования размеров)
		    MM.SinglePiece.transform.SetParent (transform);
			Debug.Log ("Meshbond:" + MM.SinglePiece.GetComponent<MeshFilter> ().mesh.bounds.center*0.0075f);
			BB_TCC.Offset = MM.SinglePiece.GetComponent<MeshFilter> ().mesh.bounds.size.y*0.0075f; //0.0075 - временная мера (том е для  масштабирования размеров)
			MM.SinglePiece.layer = 0;
		    BB_DCC.Offset = MM.SinglePiece.GetComponent<MeshFilter>().mesh.bounds.size.y*0.0075f;
			GrabSomething = true;
		}
		// This guard is needed because CurrentTarget equals Targets.Length once the last slot has
		// been filled.
		if (MM.Targets.Length > MM.CurrentTarget) {
			if (other.gameObject == MM.Targets [MM.CurrentTarget] && GrabSomething == true) {
				// DetachChildren unparents every child of the hook, including the camera holder,
				// which is why the next line reparents the holder.
				transform.DetachChildren ();
				CameraPlaceChildren.transform.SetParent (transform);
				MM.SinglePiece.transform.position = other.transform.position;
				MM.SinglePiece.transform.rotation = other.transform.rotation;
				GrabSomething = false;
				MM.SinglePiece.layer = 13;
				MM.PiecePlaced ();
				BB_TCC.Offset = 0;
				BB_DCC.Offset = 0;
			}
		}

	}

	void Update ()
	{
	}
}
