/*
 * Drives a crane every frame from three sources. The VerticalHookPosition axis moves the hook
 * between heights 10 and 24.6. Upward raycasts lift the hook while a layer-13 collider lies above
 * its offset point, unless a downward ray from the crane finds layer 14. The Moving axis slides
 * the crane along x within limits while the wheels spin and the track textures scroll.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BB_DerekCraneControls : MonoBehaviour
{
	public GameObject[] Wheels;
	public GameObject[] TracksRight;
	public GameObject[] TracksLeft;
	public GameObject Hook;
	public float x_limit_Max;
	public float x_limit_Min;
	float Moving;
	float VertHook;
	public float Offset;

	bool PlacedPiece;

	void Start ()
	{
	}

	void Update ()
	{
		VertHook = CrossPlatformInputManager.GetAxis ("VerticalHookPosition");
		if ((VertHook > 0 && Hook.transform.position.y < 24.6f) || (VertHook < 0 && Hook.transform.position.y > 10)) {
			Hook.transform.Translate (Vector3.up * VertHook * Time.deltaTime * 10, Space.World);
		}
		// Grab scripts set Offset to the carried piece's scaled height, so this ray starts below
		// the piece and detects placed pieces it would sink into.
		RaycastHit[] rhUp = Physics.RaycastAll (Hook.transform.position - Vector3.up * Offset, Vector3.up, 100.0f);
		RaycastHit[] rh = Physics.RaycastAll (transform.position, Vector3.down, 100.0f);
		PlacedPiece = false;
		for (int i = 0; i < rh.Length; i++) {
			if (rh [i].collider.gameObject.layer == 14) {
				PlacedPiece = true;
			}
		}
		for (int i = 0; i < rhUp.Length; i++) {
			// Every layer-13 hit adds its own lift, so two hits raise the hook twice as fast. A
			// layer-14 hit below the crane suppresses the lift.
			if (rhUp [i].collider.gameObject.layer == 13 && !PlacedPiece) {
				Hook.transform.Translate (Vector3.up * 10 * Time.deltaTime, Space.World);
			}
		}


		// These clamps run after both the input move and the lift, since either one can overshoot
		// the 10 to 24.6 band.
		if (Hook.transform.position.y > 24.6f) {
			Hook.transform.position = new Vector3 (Hook.transform.position.x, 24.6f, Hook.transform.position.z);
		}
		if (Hook.transform.position.y < 10) {
			Hook.transform.position = new Vector3 (Hook.transform.position.x, 10, Hook.transform.position.z);
		}

		Moving = CrossPlatformInputManager.GetAxis ("Moving");
		// Positive Moving translates toward -x, so it is checked against the minimum; negative
		// Moving is checked against the maximum.
		if ((Moving > 0 && transform.position.x > x_limit_Min) || (Moving < 0 && transform.position.x < x_limit_Max)) {
			transform.Translate (Vector3.left * Moving * Time.deltaTime, Space.World);
		}
		for (int i = 0; i < Wheels.Length; i++) {
			Wheels [i].transform.Rotate (Vector3.forward * Moving * Time.deltaTime * 40, Space.World);
		}
		for (int i = 0; i < TracksRight.Length; i++) {
			// TracksLeft is indexed by TracksRight's loop, so it needs at least as many entries.
			// The opposite signs scroll the two sides in opposite directions.
			TracksRight [i].GetComponent<MeshRenderer> ().material.mainTextureOffset -= new Vector2 (0, Moving * Time.deltaTime);
			TracksLeft [i].GetComponent<MeshRenderer> ().material.mainTextureOffset += new Vector2 (0, Moving * Time.deltaTime);
		}
	}
}
