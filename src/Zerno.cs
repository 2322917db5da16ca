/*
 * A falling item whose downward speed starts at 2 and eases to 0.5 units per second as dist
 * reaches its 1.5 cap.
 */
using UnityEngine;

public class Zerno : MonoBehaviour
{

    public int score;
    float dist;

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(0, -2 * Time.deltaTime + dist * Time.deltaTime, 0);
        dist += Time.deltaTime;
        if (dist > 1.5f)
            dist = 1.5f;
    }

    /// <summary>
    /// A ZernoM object adds score and destroys the item; any tag other than Zerno destroys it
    /// without score.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "ZernoM")
        {
            Debug.Log("add!");
            GameObject.Find("Camera").GetComponent<gGame>().AddScore(score);
            Destroy(this.gameObject);
        }
        else if (coll.tag != "Zerno")
            Destroy(this.gameObject); 
    }
}
