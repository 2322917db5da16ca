/*
 * Holds camera position and rotation arrays and a selected index.
 */
using UnityEngine;

public class Crane : MonoBehaviour 
{
	public Vector3[] cam_poses,cam_rotes;
	public int cam_place_id;
	
	void Cam()
	{
		return;
	}
}
