/*
 * Draws a stretched button texture over a fixed 200 by 200 rect at the top left and derives
 * isPressed from the phase of the first touch.
 */
using UnityEngine;

public class ButtonControl : Control 
{
	
	public Texture2D buttonTexture;
	
	public bool isPressed = false;
	
	
	protected override void Start ()
	{
		ControlRect = new Rect (0,0,200,200);
	}

    protected override void Update ()
	{
		base.Update();
		// With no touches isPressed keeps its last value, so it only clears on a later touch
		// frame.
		if (hasTouches){
			if(GetTouch(0).phase == TouchPhase.Began)
			{
				isPressed = true;
            }
			else
			{
				isPressed = false;
			} 
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.StretchToFill);
	}
}
