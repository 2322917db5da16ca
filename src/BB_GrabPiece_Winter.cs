/*
 * Pickup and drop logic for a hook driven by BB_HookPosition. On a grab, the piece is centred
 * using its mesh bounds scaled by 0.0075, and the scaled height becomes the hook's Offset. On a
 * drop at the current target, the piece snaps onto the target's pose, goes on layer 13 and
 * triggers PiecePlaced.
 */
using UnityEngine;

public class BB_GrabPiece_Winter : MonoBehaviour
{
	public BB_MissionManager_Winter MM;
	bool GrabSomething;  
	public BB_HookPosition BBH;
	void Start ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == MM.SinglePiece) {
			Debug.Log ("Finally I grab " + other);
			var bounds = MM.SinglePiece.GetComponent<MeshFilter> ().mesh.bounds;
			MM.SinglePiece.transform.position = transform.position;
			MM.SinglePiece.transform.Translate ((-bounds.center-Vector3.up*bounds.center.y)*0.0075f, Space.Self);  //0.0075 - временная мера (том е для  масштабирования размеров)
			MM.SinglePiece.transform.SetParent (transform);
			Debug.Log ("Meshbond:" + MM.SinglePiece.GetComponent<MeshFilter> ().mesh.bounds.center*0.0075f);
			GrabSomething = true;
			BBH.Offset = MM.SinglePiece.GetComponent<MeshFilter> ().mesh.bounds.size.y*0.0075f; //0.0075 - временная мера (том е для  масштабирования размеров)
			MM.SinglePiece.layer = 0;
		}
		// Targets is indexed directly here, so CurrentTarget must stay below Targets.Length
		// whenever a trigger fires.
		if (other.gameObject == MM.Targets [MM.CurrentTarget] && GrabSomething == true) {
			transform.DetachChildren ();
			MM.SinglePiece.transform.position = other.transform.position;
			MM.SinglePiece.transform.rotation = other.transform.rotation;
			GrabSomething = false;
			MM.SinglePiece.layer = 13;
			MM.PiecePlaced ();
			// Resetting Offset to 0 moves the upward ray's origin back to the hook itself.
			BBH.Offset = 0;
		}	
	}

	void Update ()
	{
	}
}
