/*
 * Draws a stretched button texture and holds isPressed true on every frame the base reports
 * touches, false otherwise.
 */
using UnityEngine;

public class RepeatButtonControl : Control 
{
	public Texture2D buttonTexture;
	
	public bool isPressed = false;
	
	protected override void Update ()
	{
		base.Update();
		if (hasTouches)
		{
			isPressed = true;
		} 
		else
		{
			isPressed = false;
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.StretchToFill);
	}
}
