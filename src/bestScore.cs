/*
 * Shows the stored best score for the current bridge, read from PlayerPrefs under BestScore plus
 * the bridge number; SetBest refreshes it.
 */
using UnityEngine;

public class bestScore : MonoBehaviour {
    UnityEngine.UI.Text text;
	// Use this for initialization
	void Start () {
        text = GetComponent<UnityEngine.UI.Text>();
        // A missing key reads as 0.
        text.text = PlayerPrefs.GetInt("BestScore" + GameManager.Instance.CurrentBridge.ToString()).ToString();
	}

    public void SetBest()
    {
        text = GetComponent<UnityEngine.UI.Text>();
        text.text = PlayerPrefs.GetInt("BestScore" + GameManager.Instance.CurrentBridge.ToString()).ToString();
    }
	// Update is called once per frame
	void Update () {
	
	}
}
