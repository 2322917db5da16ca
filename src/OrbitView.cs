/*
 * Orbits the camera around a target at a fixed distance. The first touch's drag changes yaw and
 * pitch, pitch is limited between yMinLimit and yMaxLimit, and the transform is placed distance
 * units behind the target along the resulting rotation. It runs in LateUpdate, after other
 * updates.
 */
using UnityEngine;

public class OrbitView : Control 
{
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed;
	public float ySpeed;
	public float yMinLimit;
	public float yMaxLimit;
	
	private Transform tform;
	private float x;
	private float y;
	

	protected override void Start ()
	{
		base.Start();
		ControlRect = new Rect (0,0,Screen.width,Screen.height);
		tform = transform;
		// Starting angles come from the current rotation so the first frame does not jump.
		x = tform.eulerAngles.y;
		y = tform.eulerAngles.x;
	}

	void LateUpdate ()
	{
		if (target)
		{
			if(hasTouches)
			{
				Touch t = GetTouch(0);
				x += t.deltaPosition.x * xSpeed * 0.02f;
				y -= t.deltaPosition.y * ySpeed * 0.02f;
			}
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			
			// Rotating a point distance units back along local z and offsetting by the target
			// keeps the target in front of the camera.
			Vector3 position = rotation * new Vector3(0, 0, -distance) + target.position;
			
			
			transform.rotation = rotation;
			transform.position = position;
		}
	}
	
	/// <summary>
	/// Folds an angle beyond ±180 once, e.g. 350 becomes -10, before clamping, so Euler pitch
	/// values near 360 compare against the limits correctly.
	/// </summary>
	float ClampAngle (float angle, float min, float max)
	{
		if (Mathf.Abs (angle) > 180)
			angle -= 360 * Mathf.Sign (angle);
		return Mathf.Clamp (angle, min, max);
	}
}
