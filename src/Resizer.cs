/*
 * Stores each button's position once in Awake, then rescales its x by screen aspect over a w:h
 * design aspect.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {

	public GameObject[]btn;
	public float w = 4, h = 3;
	Vector3[] startPositions;
	float screenWidth, screenHeight, screenAspect = 1, designAspect = 1;
	public void ResizeGUI()
	{ 
		designAspect = w/h;
		screenWidth = Screen.width; screenHeight = Screen.height;
		screenAspect = screenWidth/screenHeight;
		for(int i = 0; i < btn.Length; i++)
		{
			// Works from the Awake snapshot, so repeated calls never compound; e.g. 16:9 against
			// 4:3 multiplies x by about 1.33 while y and z stay.
			btn[i].transform.position = new Vector3(
				startPositions[i].x*screenAspect/designAspect, startPositions[i].y, startPositions[i].z);				
		}
	}
		public void Awake()
	{
		startPositions = new Vector3[btn.Length];
		for(int i = 0; i < btn.Length; i++)
		{
			startPositions[i] =  btn[i].transform.position;
		}
		// Resizing here applies the layout as soon as the start positions exist.
		ResizeGUI();
	}
		 
		// For testing in PC
		public void Update () {
			if (Input.GetKeyDown (KeyCode.U)) {
		ResizeGUI();
			}
		}
}
