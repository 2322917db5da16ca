using UnityEngine;

public class TrackPos : MonoBehaviour {

    Quaternion rot;
    public GameObject pos;
	// Use this for initialization
	void Start () {
        rot = transform.rotation;
	}
	
	// Update is called once per frame
    void LateUpdate()
    {
        // Runs after Update; keeps x and z and sets y to pos's height plus 5.
        transform.position = new Vector3(transform.position.x, pos.transform.position.y+5, transform.position.z);
    }
}
