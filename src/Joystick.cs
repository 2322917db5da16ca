/*
 * Implements an on-screen stick. While it is not pressed, the knob eases back to its parent's
 * centre, and input is always its raw local offset. Down, Up and Drag take pointer events. Drag
 * keeps the knob within 0.08 of the screen width from its parent, e.g. 80 pixels on a screen 1000
 * pixels wide.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour {

	public Vector2 input;
	public bool isPressed;

	void Update () {
		if(!isPressed)
		{
			// The factor is 20*deltaTime, e.g. 0.4 at 50 fps, which closes 40% of the gap each
			// frame.
			transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, 20F * Time.deltaTime);
		}
		input = new Vector2(transform.localPosition.x, transform.localPosition.y);
	}

	public void Down()
	{
		isPressed = true;
	}

	public void Up()
	{
		isPressed = false;
	}

	public void Drag(BaseEventData eventData)
	{
		Vector2 position = ((PointerEventData)eventData).position;
		Vector2 pos = position - new Vector2(transform.parent.position.x, transform.parent.position.y);
		// Squared lengths are compared, so the radius is squared here too: 80 pixels becomes 6400.
		if(pos.sqrMagnitude > 0.08F*Screen.width*0.08F*Screen.width)
		{
			pos.Normalize();
			transform.position = new Vector2(transform.parent.position.x, transform.parent.position.y) + pos * 0.08F*Screen.width;
		}
		else
		{
			transform.position = new Vector3(position.x, position.y, 0F);
		}
	}
}
