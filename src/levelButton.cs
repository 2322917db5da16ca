/*
 * Each frame, buttons for levels 2, 3 and 4 become interactable only when the level before is
 * marked passed; other IDs are untouched.
 */
using UnityEngine;

public class levelButton : MonoBehaviour {

	public int levelID;

	void Update () {
	if (levelID == 2) {
		GetComponent<UnityEngine.UI.Button> ().interactable = LevelInfo.level1Passed;
	}
	if (levelID == 3) {
		GetComponent<UnityEngine.UI.Button> ().interactable = LevelInfo.level2Passed;
	}
	if (levelID == 4) {
		GetComponent<UnityEngine.UI.Button> ().interactable = LevelInfo.level3Passed;
	}
	}
}
