/*
 * Virtual joystick drawn as a square texture whose center and radius are screen fractions. In the
 * editor joyPosition comes from the Horizontal and Vertical axes; on device the first touch's
 * offset from the center is divided by the radius and clamped to -1..1 per axis.
 */
using UnityEngine;

public class JoystickControl : Control 
{
	public Texture2D joyTexture;
	
	public Vector2 joyCenter;
	public float radius;
	
	public Vector2 joyPosition;
	
	private Vector2 jCenter;
	private float rad;
	
	protected override void Start ()
	{
		base.Start();
		float sx = Screen.width;
		float sy = Screen.height;
		
		
		// joyCenter.y is measured from the top and turned into bottom-origin touch coordinates;
		// the radius scales with the shorter side. At 1920x1080, center (0.2, 0.3) and radius 0.1
		// give center (384, 756) and rad 108.
		jCenter = new Vector2 (sx*joyCenter.x, sy - sy*joyCenter.y);
		rad = sy < sx? sy*radius : sx*radius;
		
		// GUI rects use a top origin, so y flips back: 1080 - 756 - 108 = 216 in the example.
		ControlRect = new Rect (jCenter.x-rad, sy-jCenter.y-rad, 2*rad, 2*rad);
	}

	protected override void Update()
	{
		base.Update();
		if(Application.isEditor)
		{
			joyPosition.x = Input.GetAxis("Horizontal");
			joyPosition.y = Input.GetAxis("Vertical");
		}
		else if (touchCount>0)
		{
			Touch t  = GetTouch(0);
			// Dividing by rad times 0.01 then multiplying by 0.01 equals dividing by rad, so a
			// touch 54 px right of a 108 px radius gives 0.5.
			float dx = (t.position.x-jCenter.x)/(rad*0.01f)*0.01f;
			float dy = (t.position.y-jCenter.y)/(rad*0.01f)*0.01f;
			dx = Mathf.Clamp(dx,-1,1);
			dy = Mathf.Clamp(dy,-1,1);
			
			joyPosition = new Vector2(dx,dy);
		}  
		else joyPosition = Vector2.zero;
	}

	void OnGUI()
	{
		GUI.DrawTexture(ControlRect, joyTexture);
	}
}
