/*
 * Penalizes the player when this vehicle enters a trigger tagged Wall. The penalty scales with
 * current speed and difficulty, is subtracted from the score and is shown as floating text at the
 * vehicle. Crush blocks further penalties, for two seconds after a hit or ten seconds after Rew.
 */
using UnityEngine;
using System.Collections;

public class TransportObj : MonoBehaviour
{
    private static TransportObj _instance;

    public static TransportObj Instance
    {
        get
        {
            // Lazy lookup: the first access searches the scene and caches the result for later
            // calls.
            if (_instance == null)
            {
                _instance = FindObjectOfType<TransportObj>();
            }
            return _instance;
        }
    }

    public MeshFilter mesh;
    public MeshRenderer meshrend;
    public Rigidbody rigid;
    public float force;
    public GameObject ScoreText;
    public bool Crush;
    public float breackforce = 20;

    public void ResetCollider()
    {
        gameObject.AddComponent<BoxCollider>();
        gameObject.AddComponent<BoxCollider>();
        // Of the box colliders now present, only the first is made a trigger.
        gameObject.GetComponents<BoxCollider>()[0].isTrigger = true;
    }
    IEnumerator Lose()
    {
        yield return new WaitForSeconds(2);
        Crush = false;
    }
    IEnumerator LoseRewars()
    {
        Crush = true;
        yield return new WaitForSeconds(10);
        Crush = false;
    }

    public void Rew()
    {
        // Stopping coroutines first keeps a pending Lose from clearing Crush before the ten
        // seconds end.
        StopAllCoroutines();
        StartCoroutine(LoseRewars());
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall" && !Crush)
        {
            force = rigid.velocity.magnitude;
            Debug.Log(force + " forse");
            // Example: speed 2 and diff 1 give 2*700 + 600 = 2000 points lost.
            GameManager.Instance.playerInfo.Score -= (int)(force *700 + 600 * GameManager.Instance.playerInfo.diff);
            GameObject penaltyText = Instantiate(ScoreText, this.gameObject.transform.position,this.gameObject.transform.rotation) as GameObject;
            penaltyText.GetComponent<TextMesh>().text = "-" + (int)(force * 700 + 600 * GameManager.Instance.playerInfo.diff);
            Crush = true;
            StartCoroutine(Lose());
        }
    }
}
