using UnityEngine;
using UnityEngine.UI;

public class ChooseText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Runs on every enable, so the label picks up any change to the "Diff" preference.
    /// </summary>
    void OnEnable()
    {
        // A missing "Diff" key counts as 0; any nonzero value shows Hard.
        if (PlayerPrefs.GetInt("Diff", 0) == 0)
        {
            GetComponent<Text>().text = "Simple";
        }
        else
        {
            GetComponent<Text>().text = "Hard";
        }
    }
}
