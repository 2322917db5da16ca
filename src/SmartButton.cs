/*
 * Button whose buttonState comes from the base's mouse state when that gives a press, release or
 * hold, and otherwise from touches: Down on a touch's first frame, Stay while it lasts, Up when
 * none remain.
 */
using UnityEngine;
 
public class SmartButton : Control 
{
	public Texture2D buttonTexture;
	
	public bool enableMultiTouch = false;
	
	public enum ButtonState
	{
		Normal,
		Down,
		Stay,
		Up
	}
	
	public ButtonState buttonState;
	
	protected override void Update()
	{
		base.Update();
		
		// Out and Hover give no press, so touches decide the state.
		switch (mouseState)
		{
		case MouseState.Out :
			CheckTouches();
			break;
		case MouseState.Hover :
			CheckTouches();
			break;
		case MouseState.Down :
			buttonState = ButtonState.Down;
			break;
		case MouseState.Up :
			buttonState = ButtonState.Up;
			break;
		case MouseState.Stay :
			buttonState = ButtonState.Stay;
			break;
		}
		
	}
    
	void CheckTouches()
	{
		if (hasTouches)
		{
			if(enableMultiTouch)
			{
				// Every touch overwrites the state, so the last touch in the list decides it.
				for(int i=0;i<touches.Count;i++)
				{
					if(touches[i].phase == TouchPhase.Began){
						buttonState = ButtonState.Down;
					} else 
					{
						buttonState = ButtonState.Stay;
					}
				}
			}
			else
			{
				if(GetTouch(0).phase == TouchPhase.Began){
					buttonState = ButtonState.Down;
				} 
				else 
				{
					buttonState = ButtonState.Stay;
				}
			}
		} 
		else
		{
			// Up is set on every touchless frame, not only the one after release.
			buttonState = ButtonState.Up;
		} 
	}

	void OnGUI()
	{
            GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.StretchToFill);
	}
}
