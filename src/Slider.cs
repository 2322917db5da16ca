/*
 * Draws a GUI slider over ControlRect in either orientation and writes its result back into value
 * on each OnGUI call, so value is updated by the slider and stays between minValue and maxValue.
 */
using UnityEngine;

public class Slider : Control 
{
	public enum Orientation
	{
		Vertical,
		Horizontal
	}
	
	public float value;
	
	public float minValue = 0.0f;
	
	/// <summary>
	/// The default maximum equals the minimum, giving an empty range until it is set.
	/// </summary>
	public float maxValue = 0.0f;
	
	public Slider.Orientation orientation = Slider.Orientation.Vertical;
	
	public GUIStyle sliderStyle;
	
	public GUIStyle thumbStyle;
	
	void OnGUI()
	{
		// Both branches pass the same styles; only the slider direction differs.
		if (orientation == Slider.Orientation.Horizontal) {
			value = GUI.HorizontalSlider (ControlRect, 
			                              value, 
			                              minValue,
			                              maxValue,
			                              sliderStyle, 
			                              thumbStyle);
		} 
		else if (orientation == Slider.Orientation.Vertical) 
		{
			value = GUI.VerticalSlider (ControlRect, 
			                            value, 
			                            minValue,
			                            maxValue,
			                            sliderStyle, 
			                            thumbStyle);
		}
	}
}
