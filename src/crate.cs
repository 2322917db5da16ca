/*
 * Lets a crate or container be picked up by the hook and set down on ground. Entering a hook
 * trigger parents it to the hook and releases one drop from the DropPlace it stood on. A collision
 * with ground unparents it, places it above the contact point and counts it on that DropPlace.
 * Each change clears canBePlaced, and pause restores it and the box collider after two seconds, so
 * one contact cannot immediately trigger the opposite state.
 */
using UnityEngine;
using System.Collections;

public class crate : MonoBehaviour
{
    public bool canBePlaced;
    public GameObject standOn;

    void Start()
    {
        canBePlaced= true;
    }

    void Update()
    {
        // While held by the object named CRAHOOK, rotation is fixed per tag and position follows
        // the hook.
        if (transform.parent != null && transform.parent.name == "CRAHOOK")
        {
            if (tag== "crate")
            {
                transform.localRotation = Quaternion.Euler(90, 0, 180);
            }
            else if (tag== "container")
            {
                transform.localRotation = Quaternion.Euler(0, 90, 270);
            }
            transform.position = transform.parent.position;
        }
    }

    public IEnumerator pause()
    {
        yield return new WaitForSeconds(2);
        canBePlaced= true;
        GetComponent<BoxCollider>().enabled = true;
    }

    void OnTriggerEnter (Collider coll)
    {
        if (coll.GetComponent<hook>() && canBePlaced)
        {
            if (standOn != null)
            {
                if (standOn.GetComponent<DropPlace>())
                { standOn.GetComponent<DropPlace>().drops--; }
            }
            GetComponent<BoxCollider>().enabled = false;
            if (tag == "container")
            {
                // A fully frozen Rigidbody is added while a container is carried and destroyed
                // again when it lands.
                gameObject.AddComponent<Rigidbody>();
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            }
            transform.parent = coll.transform;
            canBePlaced= false;
            StartCoroutine(pause());
        }
    }

    void OnCollisionEnter (Collision coll)
    {
        if (canBePlaced && coll.gameObject.tag == "ground")
        {
            if (coll.gameObject.GetComponent<DropPlace>())
            {
                coll.gameObject.GetComponent<DropPlace>().drops++;
            }
            standOn = coll.gameObject;
            transform.parent = null;
            if (tag == "crate")
            {
                // The offsets, 1.5 for crates and 2.8 for containers, lift the object above the
                // contact point.
                transform.position = coll.contacts[0].point + new Vector3 (0, 1.5f, 0);
            }
            else if (tag == "container")
            {
                transform.position = coll.contacts[0].point + new Vector3 (0, 2.8f, 0);
                Destroy(gameObject.GetComponent<Rigidbody>());
            }
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 180);
            canBePlaced= false;
            StartCoroutine(pause());
        }
    }
}
