/*
 * Moves this object toward target, either by snapping to it or by lerping a fraction mult times
 * the frame time. isFixed chooses whether this runs in FixedUpdate or in Update, and Update skips
 * the move while time is paused.
 */
using UnityEngine;

public class SmoothOnlyFollow : MonoBehaviour  {
	public Transform target;
	public bool isFixed=false;
	public float distance;
	public float mult = 1f;
	public bool isSmooth = true;
	public float minSqrDistance = 0.1f;
	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		if (!isFixed && Time.timeScale>0) {
			if (isSmooth) {
				// With mult 1 at 60 fps, each frame closes about 1/60 of the remaining gap.
				transform.position = Vector3.Lerp (transform.position, target.position, mult * Time.deltaTime);
			} else {
				transform.position = target.position;
			}
		}
	}

	void FixedUpdate() {
		if (isFixed) {
			if (isSmooth) {
				transform.position = Vector3.Lerp (transform.position, target.position, mult * Time.fixedDeltaTime);
			} else {
				transform.position = target.position;
			}
		}
	}
}
