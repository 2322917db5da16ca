/*
 * Copies the target's world position every frame and disables itself at Start when no target is
 * set.
 */
using UnityEngine;

public class FollowPosition : MonoBehaviour {
    public Transform target;

    void Start()
    {
        if (target == null)
        {
            Debug.LogError("FollowPosition.cs -> target is not set; disabling...");
            enabled = false;
        }
    }

    void Update () {
        transform.position = target.position;
	}
}
