/*
 * Cycles a camera through anchor transforms, one per button press. The camera copies the anchor's
 * pose and is parented to it, so it then follows that anchor.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BB_CameraSwitcher : MonoBehaviour
{
	public Transform[] CameraPositions;
	public GameObject Camer;
	int CurrentCamera;

	void Start ()
	{
	}

	public void Button_Camera ()
	{
		Debug.Log ("Camera changed!");
		// The index starts at 0, so the first press shows anchor 1; with three anchors the presses
		// go 1, 2, 0, 1.
		if (CurrentCamera < CameraPositions.Length - 1)
			CurrentCamera++;
		else
			CurrentCamera = 0;
		Camer.transform.position = CameraPositions [CurrentCamera].position;
		Camer.transform.rotation = CameraPositions [CurrentCamera].rotation;
		Camer.transform.SetParent (CameraPositions [CurrentCamera]);
	}

	void Update ()
	{
	}
}
