/*
 * Rotates a crane from the Horizontal2 and Vertical2 axes. The base turns freely at 20 degrees per
 * second at full input; the arm turns only while the tracked angle stays between 5 and 80.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BB_CarCraneRotation : MonoBehaviour
{
	public Transform BaseOfCrane;
	public Transform ArmOfCrane;

	float LimitMax = 80;
	float LimitMin = 5;

	float CurrentPos = 10;

	void Start ()
	{
	}

	void Update ()
	{
		BaseOfCrane.Rotate (Vector3.up * CrossPlatformInputManager.GetAxis ("Horizontal2") * Time.deltaTime * 20, Space.World);
		float vertarm = -CrossPlatformInputManager.GetAxis ("Vertical2");
		// CurrentPos is a running estimate that starts at 10 and is never read from the transform,
		// so the limits are relative to the arm's starting pose.
		if (CurrentPos < LimitMax && vertarm > 0 || CurrentPos > LimitMin && vertarm < 0) {
			ArmOfCrane.Rotate (Vector3.up * vertarm * Time.deltaTime * 20, Space.Self);
			CurrentPos += vertarm * 20 * Time.deltaTime;
		}
	}
}
