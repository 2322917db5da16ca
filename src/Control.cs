using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the touch controls: each frame collects the touches that fall inside ControlRect and
/// tracks mouse button 0 against it. ControlRect is in GUI coordinates, y from the top.
/// </summary>
public class Control : MonoBehaviour
{
	public enum MouseState
	{
		Out,
		Hover,
		Down,
		Stay,
		Up
	}

	public Rect ControlRect;

	public MouseState mouseState = MouseState.Out;

	protected List<Touch> touches = new List<Touch>();

	public int touchCount
	{
		get { return touches.Count; }
	}

	public bool hasTouches
	{
		get { return touches.Count > 0; }
	}

	public Touch GetTouch(int i)
	{
		return touches[i];
	}

	protected virtual void Start ()
	{
	}

	protected virtual void Update ()
	{
		touches.Clear();
		foreach (Touch t in Input.touches)
		{
			if (Inside(t.position))
			{
				touches.Add(t);
			}
		}

		// A press counts only when it begins inside; it stays until the button is released.
		bool pressed = mouseState == MouseState.Down || mouseState == MouseState.Stay;
		if (Input.GetMouseButtonDown(0) && Inside(Input.mousePosition))
		{
			mouseState = MouseState.Down;
		}
		else if (pressed && Input.GetMouseButton(0))
		{
			mouseState = MouseState.Stay;
		}
		else if (pressed)
		{
			mouseState = MouseState.Up;
		}
		else
		{
			mouseState = Inside(Input.mousePosition) ? MouseState.Hover : MouseState.Out;
		}
	}

	/// <summary>
	/// Screen points count y from the bottom, so y is flipped into GUI coordinates.
	/// </summary>
	bool Inside(Vector2 position)
	{
		return ControlRect.Contains(new Vector2(position.x, Screen.height - position.y));
	}
}
