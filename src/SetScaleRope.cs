/*
 * Each physics step turns this object toward Target and casts a ray up to 100 units from center
 * toward Target. A hit on Rope shrinks the local Z scale, and a hit on Target grows it, so the
 * length grows while the path to Target is clear and shrinks while Rope is in the way.
 */
using UnityEngine;

public class SetScaleRope : MonoBehaviour
{
    public GameObject Target;
    public GameObject Rope;
    public Transform center;
    public float speedScale;

	// Use this for initialization
	void Start () {
	    
	}

    void FixedUpdate()
    {
        transform.LookAt(Target.transform);
        RaycastHit hit;
        bool isHit = Physics.Raycast(center.position, -center.position + Target.transform.position, out hit, 100.0f);
        if (isHit && hit.collider.gameObject == Rope)
        {
            transform.localScale += new Vector3(0, 0, -speedScale * Time.deltaTime);
        }
        if (isHit && hit.collider.gameObject == Target)
        {
            transform.localScale += new Vector3(0, 0, speedScale * Time.deltaTime);
        }
    }
}
