/*
 * Runs the level menu. Each frame, flags on LevelInfo pick the star sprite and the lock or open
 * marker for levels 1 to 8. The level buttons write the chosen number into LevelInfo.level_id and
 * then load scene 1, which is the same scene Main.Restart reloads. Start skips straight to level
 * selection on every visit after the first, because the static LevelInfo.started stays set once
 * this scene has run.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public GameObject start_GUI;

	public GameObject level_select_GUI;

	public UnityEngine.UI.Image level1Stars;
	public UnityEngine.UI.Image level2Stars;
	public UnityEngine.UI.Image level3Stars;
	public UnityEngine.UI.Image level4Stars;
	public UnityEngine.UI.Image level5Stars;
	public UnityEngine.UI.Image level6Stars;
	public UnityEngine.UI.Image level7Stars;
	public UnityEngine.UI.Image level8Stars;
	public UnityEngine.UI.Image level9Stars;
	public UnityEngine.UI.Image level10Stars;
	public bool test;
	public Sprite stars1;
	public Sprite stars2;

	public GameObject loadScreen;

	public GameObject[] levelLocked;
	public GameObject[] levelOpened;

	/// <summary>
	/// Index i of levelLocked and levelOpened belongs to level i+1, so both arrays need at least
	/// eight entries. A passed level gets stars2 and loses its locked marker; any other level gets
	/// stars1 and loses its opened marker.
	/// </summary>
	void Update () {
		// Markers are only ever deactivated here, so one hidden once stays hidden for as long as
		// the scene is loaded.
		if (LevelInfo.level1Passed) {
			level1Stars.sprite=stars2;
			levelLocked [0].SetActive (false);
		} else {
			level1Stars.sprite=stars1;
			levelOpened [0].SetActive (false);
		}
		if (LevelInfo.level2Passed) {
			level2Stars.sprite=stars2;
			levelLocked [1].SetActive (false);
		} else {
			level2Stars.sprite=stars1;
			levelOpened [1].SetActive (false);
		}
		if (LevelInfo.level3Passed) {
			level3Stars.sprite=stars2;
			levelLocked [2].SetActive (false);
		} else {
			level3Stars.sprite=stars1;	
			levelOpened [2].SetActive (false);
		}
		if (LevelInfo.level4Passed) {
			level4Stars.sprite=stars2;
			levelLocked [3].SetActive (false);
		} else {
			level4Stars.sprite=stars1;
			levelOpened [3].SetActive (false);
		}
		if (LevelInfo.level5Passed) {
			level5Stars.sprite=stars2;
			levelLocked [4].SetActive (false);
		} else {
			level5Stars.sprite=stars1;
			levelOpened [4].SetActive (false);
		}
		if (LevelInfo.level6Passed) {
			level6Stars.sprite=stars2;
			levelLocked [5].SetActive (false);
		} else {
			level6Stars.sprite=stars1;
			levelOpened [5].SetActive (false);
		}
		if (LevelInfo.level7Passed) {
			level7Stars.sprite=stars2;
			levelLocked [6].SetActive (false);
		} else {
			level7Stars.sprite=stars1;
			levelOpened [6].SetActive (false);
		}
		if (LevelInfo.level8Passed) {
			level8Stars.sprite=stars2;
			levelLocked [7].SetActive (false);
		} else {
			level8Stars.sprite=stars1;
			levelOpened [7].SetActive (false);
		}
	}

	void Start () {
		// Gameplay leaves the time scale at 0 at start and while paused, so it is reset to 1 here.
		Time.timeScale = 1;
		if (LevelInfo.started) {
			LevelSelectGUI ();
		} else {
			LevelInfo.started = true;
		}
	}

	/// <summary>
	/// Main.Dig reads level_id to choose per-level digging behaviour for levels 1, 4 and 5.
	/// </summary>
	public void Level(int id) {
		loadScreen.active = true;
		LevelInfo.level_id = id;
		Application.LoadLevel (1);
	}

	/// <summary>
	/// This and the numbered handlers below do the same as Level with a fixed id.
	/// </summary>
	public void Leve1() {
		loadScreen.active = true;
		LevelInfo.level_id = 1;
		Application.LoadLevel (1);
	}

	public void Level2() {
		loadScreen.active = true;
		LevelInfo.level_id = 2;
		Application.LoadLevel (1);
	}

	public void Level3() {
		loadScreen.active = true;
		LevelInfo.level_id = 3;
		Application.LoadLevel (1);
	}

	public void Level4() {
		loadScreen.active = true;
		LevelInfo.level_id = 4;
		Application.LoadLevel (1);
	}

	public void Level5() {
		loadScreen.active = true;
		LevelInfo.level_id = 5;
		Application.LoadLevel (1);
	}

	public void Level6() {
		loadScreen.active = true;
		LevelInfo.level_id = 6;
		Application.LoadLevel (1);
	}

	public void Level7() {
		loadScreen.active = true;
		LevelInfo.level_id = 7;
		Application.LoadLevel (1);
	}

	public void Level8() {
		loadScreen.active = true;
		LevelInfo.level_id = 8;
		Application.LoadLevel (1);
	}

	public void Level9() {
		loadScreen.active = true;
		LevelInfo.level_id = 9;
		Application.LoadLevel (1);
	}
	public void Level10() {
		loadScreen.active = true;
		LevelInfo.level_id = 10;
		Application.LoadLevel (1);
	}

	/// <summary>
	/// The two panels are always toggled as a pair, so exactly one of them is visible.
	/// </summary>
	public void LevelSelectGUI() {
		start_GUI.active = false;
		level_select_GUI.active = true;
	}

	public void StartGUI() {
		start_GUI.active = true;
		level_select_GUI.active = false;
	}
}
