/*
 * Rocks the object by driving each axis with a sine wave scaled by eulerBase, using random
 * per-axis phases set in Start, and eases the transform toward that rotation every physics step.
 */
using UnityEngine;

public class SwayShip : MonoBehaviour
{

    public Vector3 eulerBase;

    public Vector3 euler;

    public Quaternion rotation;

    public float ft;

    public float sin;

    public float offsetX;
    public float offsetY;
    public float offsetZ;

    Rigidbody rb;

    public float multSin = 1;

    public float multSlerp = 1;

    // Start is called before the first frame update
    void Start()
    {
        // Each phase falls between -0.5 and 0.5, so separate instances sway out of step.
        offsetX = Random.value - .5f;
        offsetY = Random.value - .5f;
        offsetZ = Random.value - .5f;

        if(rb == null)
        {
            rb = GetComponent<Rigidbody>();
        }

    }

    private void FixedUpdate()
    {
        ft = Time.fixedTime;
        sin = Mathf.Sin((ft + offsetX) * multSin);
        euler.x = eulerBase.x * sin;

        sin = Mathf.Sin((ft + offsetY) * multSin);
        euler.y = eulerBase.y * sin;

        sin = Mathf.Sin((ft + offsetZ) * multSin);
        euler.z = eulerBase.z * sin;
        rotation = Quaternion.Euler(euler);

        // A fraction of fixedDeltaTime * multSlerp closes only part of the gap each step, which
        // smooths the sine target.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.fixedDeltaTime * multSlerp);
    }
}
