using UnityEngine;

public class TextLookInCamera : MonoBehaviour
{
    public Transform target;
    public bool isLerp;
    public float mult = 1;

    // Start is called before the first frame update
    void Start()
    {
        if(target == null)
        {
            // Needs a camera tagged MainCamera, or Camera.main is null.
            target = Camera.main.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isLerp)
        {
            // Eases a mult*deltaTime fraction toward the camera's rotation each frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, mult * Time.deltaTime);
        }
        else
        {
            transform.rotation = target.rotation;
        }
    }
}
