using UnityEngine;

public class SetPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    if (GameManager.Instance.CurrentBridge == 1)
        {
            transform.position += new Vector3(0,20,0);
        }
	}

    /// <summary>
    /// OnEnable runs before Start, so on bridge 1 the first enable lifts the object 10 and then 20,
    /// 30 in total. Each later re-enable adds 10.
    /// </summary>
    void OnEnable()
    {
        if (GameManager.Instance.CurrentBridge == 1)
        {
            transform.position += new Vector3(0,10,0);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
