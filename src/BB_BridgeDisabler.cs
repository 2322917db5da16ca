/*
 * Shows or hides bridge parts once the scene starts, using ratings saved in PlayerPrefs. Start
 * builds the key for the chosen bridge and level, then runs Disabler after 0.1 s. Disabler turns
 * on each other part whose saved key equals 3 and turns off those whose saved value differs; parts
 * with no saved key are left as they are. Starting at the part that matches the current key, it
 * hides the following parts up to the boundary returned by ClosestBridgeEnd.
 */
using UnityEngine;

public class BB_BridgeDisabler : MonoBehaviour
{
	public string[] BridgeNames;
	public GameObject[] BridgeParts;
	public int CurrentLocation;
	int CurrentBridge;
	int CurrentLevel;
	string CurrentBridgeName;
	public int[] BridgeLengths;
	int CurBridgeLength;

	void Start ()
	{
		CurrentBridge = PlayerPrefs.GetInt ("ChosenBridge");
		CurrentLevel = PlayerPrefs.GetInt ("ChosenLevel");
		CurrentBridgeName = "LevelStars" + CurrentLocation + "_" + CurrentBridge + "_" + CurrentLevel;
		Invoke ("Disabler", 0.1f);
	}

	void Disabler ()
	{
		for (int i = 0; i < BridgeNames.Length; i++) {
			if (BridgeNames [i] != CurrentBridgeName) {
				if (PlayerPrefs.HasKey (BridgeNames [i]))
					if (PlayerPrefs.GetInt (BridgeNames [i]) == 3)
						BridgeParts [i].SetActive (true);
					else
						BridgeParts [i].SetActive (false);
			} else {
				// With BridgeLengths {3, 6} and a match at i = 4, end is 6 and part 5 is hidden.
				// The decrement then leaves i at 5, so the outer increment resumes at 6 and the
				// matched part itself is never touched.
				int end = ClosestBridgeEnd(i);
				for (i++; i < end; i++) {
					Debug.Log("Disabled bridge "+i);
					BridgeParts [i].SetActive (false);
				}
				i--;
			}
		}
	}

	int ClosestBridgeEnd(int q){
		for (int i = 0; i < BridgeLengths.Length; i++) {
			if (q < BridgeLengths [i]) {
					Debug.Log (BridgeLengths [i]);
					return BridgeLengths [i];
				}
		}
		return BridgeNames.Length;
	}	

	void Update ()
	{
	}
}
