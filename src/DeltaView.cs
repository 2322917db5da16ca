/*
 * Covers the whole screen and each frame sets delta from mouse axes in the editor, otherwise from
 * the first touch's movement scaled by sense, with y inverted; delta is zero without touches.
 */
using UnityEngine;

public class DeltaView : Control 
{
	public float sense;

	public Vector2 delta;
	
	protected override void Start ()
	{
		base.Start();
		ControlRect = new Rect (0,0,Screen.width, 	Screen.height); 
	}
	
	protected  override void Update ()
	{
		base.Update();
		if(Application.isEditor)
		{
			delta = new Vector2(Input.GetAxis("Mouse X"),-Input.GetAxis("Mouse Y"));
		}
		else if (touchCount>0)
		{
			Touch t = GetTouch(0);
			delta = new Vector2(t.deltaPosition.x*sense,-t.deltaPosition.y*sense);
		}
		else delta = Vector2.zero;
		
	}
}
