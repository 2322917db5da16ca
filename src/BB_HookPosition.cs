/*
 * Hangs the hook a controllable Distance below CopySource. Start records the initial gap. Each
 * frame places the hook, then moves Distance by 5 units per second of axis input and clamps it to
 * the range 2 to 35. It then shortens Distance while placed layer-13 pieces lie above the offset
 * point, but discards that shortening when a layer-14 target is below.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BB_HookPosition : MonoBehaviour
{
	public Transform CopySource;
	public float Distance;
	public float Offset;
	public float DistanceLimitMax = 35;
	public float DistanceLimitMin = 2;

	bool PlacedPiece;
	float oldDistance;

	void Start ()
	{
		Distance = CopySource.position.y - transform.position.y;
	}

	void Update ()
	{
		// The hook is placed using last frame's Distance, so the adjustments below show up on the
		// next frame.
		transform.position = CopySource.position + new Vector3 (0, -Distance, 0);
		Distance -= CrossPlatformInputManager.GetAxis ("VerticalHookPosition") * 5 * Time.deltaTime;
		if (Distance > DistanceLimitMax) {
			Distance = DistanceLimitMax;
		}
		if (Distance < DistanceLimitMin) {
			Distance = DistanceLimitMin;
		}
		// This is the clamped value before any pushback; it is restored when a target lies below.
		oldDistance = Distance;
		PlacedPiece = false;
		RaycastHit[] rhUp = Physics.RaycastAll (transform.position - Vector3.up * Offset, Vector3.up, 100.0f);
		for (int i = 0; i < rhUp.Length; i++) {
			if (rhUp [i].collider.gameObject.layer == 13) {
				// Each hit subtracts 20 per second and runs after the clamp, so Distance can
				// briefly drop under DistanceLimitMin until the next frame clamps it.
				Distance -= 20 * Time.deltaTime;
				Debug.Log (rhUp.Length + " " + rhUp[i].collider.gameObject);
			}
		}
		RaycastHit[] rh = Physics.RaycastAll (transform.position, Vector3.down, 100.0f); //down - MissionSite
		for (int i = 0; i < rh.Length; i++) {
			if (rh [i].collider.gameObject.layer == 14) {
				PlacedPiece = true;
			}
		}
		if (PlacedPiece) {
			Distance = oldDistance;
		}
	}
}
