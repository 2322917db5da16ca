/*
 * Runs a bridge-building mission. Start reads the chosen bridge and level from PlayerPrefs, and
 * InitializeMission selects that level's ordered target slots and crane spawn point. The active
 * slot is tinted red, put on layer 14 and made a trigger, and a copy of it spawns above the crane
 * as the piece to carry. Grab scripts call PiecePlaced when the piece reaches the slot, which
 * advances to the next slot or calls Win. Win saves progress and pauses time until a button
 * handler restores it and loads a scene.
 */
using UnityEngine;

public class BB_MissionManager : MonoBehaviour
{
	public Texture RedTexture;
	/// <summary>
	/// Each Mission_b_l array holds the slots for bridge b, level l, in placement order.
	/// InitializeMission pairs these arrays with spawn indexes 0 to 26 in sequence.
	/// </summary>
	public GameObject[] Mission_0_0;
	public GameObject[] Mission_0_1;
	public GameObject[] Mission_0_2;

	public GameObject[] Mission_1_0;
	public GameObject[] Mission_1_1;
	public GameObject[] Mission_1_2;
	public GameObject[] Mission_1_3;
	public GameObject[] Mission_1_4;

	public GameObject[] Mission_2_0;
	public GameObject[] Mission_2_1;
	public GameObject[] Mission_2_2;
	public GameObject[] Mission_2_3;
	public GameObject[] Mission_2_4;

	public GameObject[] Mission_3_0;
	public GameObject[] Mission_3_1;
	public GameObject[] Mission_3_2;
	public GameObject[] Mission_3_3;
	public GameObject[] Mission_3_4;

	public GameObject[] Mission_4_0;
	public GameObject[] Mission_4_1;
	public GameObject[] Mission_4_2;
	public GameObject[] Mission_4_3;
	public GameObject[] Mission_4_4;
	public GameObject[] Mission_4_5;
	public GameObject[] Mission_4_6;
	public GameObject[] Mission_4_7;
	public GameObject[] Mission_4_8;

	public GameObject[] Targets;
	public GameObject SinglePiece;
	/// <summary>
	/// This array is indexed by SpawnPlaceIndex, so covering every level needs 27 entries.
	/// </summary>
	public Transform[] CraneSpawnPoints;
	int SpawnPlaceIndex;
	public GameObject Crane;
	int CurrentBridge;
	int CurrentLevel;
	public GameObject GreetingsPanel;

	/// <summary>
	/// Holds the index of the slot to fill next; it equals Targets.Length once every slot has been
	/// placed.
	/// </summary>
	public int CurrentTarget;
	public GameObject WinPanel;
	int i;
	void Start ()
	{
		CurrentBridge = PlayerPrefs.GetInt ("ChosenBridge");
		CurrentLevel = PlayerPrefs.GetInt ("ChosenLevel");
		InitializeMission ();
	}

	void Update ()
	{

	}

	/// <summary>
	/// Deactivates the filled slot and advances. For a three-slot level the calls take
	/// CurrentTarget 0→1, then 1→2, then 2→3, which equals Length and calls Win.
	/// </summary>
	public void PiecePlaced ()
	{
		if (CurrentTarget < Targets.Length) {
			Targets [CurrentTarget].SetActive (false);
			CurrentTarget++;
			if (CurrentTarget == Targets.Length) {
				Win ();
				Debug.Log ("Win");
			} else {
				Debug.Log ("Not Win");
				Targets [CurrentTarget].gameObject.SetActive (true);
				// The clone is made before the slot is recoloured, moved to layer 14 and turned
				// into a trigger, so the carried piece keeps the slot's original setup. It spawns
				// 15 units along the crane's up axis plus 3 world units higher.
				SinglePiece = Instantiate (Targets [CurrentTarget], Crane.transform.position + Crane.transform.up * 15 + Vector3.up * 3, Targets [CurrentTarget].transform.rotation)as GameObject;
				Targets [CurrentTarget].gameObject.GetComponent<Renderer>().material.mainTexture = RedTexture;
				Targets [CurrentTarget].gameObject.layer = 14;
				Targets [CurrentTarget].gameObject.GetComponent<Collider> ().isTrigger = true;
			}
		}
		else
		{
			// This branch is reached only if PiecePlaced is called after all slots are filled, and
			// it runs Win again.
			Win ();
		}
	}

	/// <summary>
	/// Records 3 stars for this level and adds 500 money. If the next level's key exists and holds
	/// 4, it is reset to 0. With no next level, level 0 of the next bridge is reset from 4 to 0,
	/// but only when that bridge's lock key is 1.
	/// </summary>
	void Win ()
	{
		PlayerPrefs.SetInt ("LevelStars0_" + CurrentBridge + "_" + CurrentLevel, 3);
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 500);
		if (PlayerPrefs.HasKey ("LevelStars0_" + CurrentBridge + "_" + (CurrentLevel + 1))) {
			if (PlayerPrefs.GetInt ("LevelStars0_" + CurrentBridge + "_" + (CurrentLevel + 1)) == 4) {
				PlayerPrefs.SetInt ("LevelStars0_" + CurrentBridge + "_" + (CurrentLevel + 1), 0);
			}
		} else {
			if (PlayerPrefs.HasKey("BridgeLock0_"+(CurrentBridge+1)))
			if (PlayerPrefs.GetInt("BridgeLock0_"+(CurrentBridge+1))==1)
			if (PlayerPrefs.GetInt("LevelStars0_"+(CurrentBridge+1)+"_"+0)==4)
					PlayerPrefs.SetInt("LevelStars0_"+(CurrentBridge+1)+"_"+0,0);
		}
        WinPanel.SetActive(true);
		// Setting timeScale to 0 freezes physics and any motion scaled by deltaTime until a button
		// handler sets it back to 1.
		Time.timeScale = 0;
	}

	/// <summary>
	/// Example: finishing bridge 1 level 4 with no LevelStars0_1_5 key and BridgeLock0_2 equal to 1
	/// loads scene 1 with bridge 2, level 0.
	/// </summary>
	public void ButtonWinNext ()
	{
		Time.timeScale = 1;
		if (PlayerPrefs.HasKey ("LevelStars0_" + CurrentBridge + "_" + (CurrentLevel + 1))) {
			PlayerPrefs.SetInt ("ChosenBridge", CurrentBridge);
			PlayerPrefs.SetInt ("ChosenLevel", CurrentLevel + 1);
			Application.LoadLevel (1);
		} else {
			// A missing lock key reads as 0, so the else branch loads scene 0.
			if (PlayerPrefs.GetInt("BridgeLock0_"+(CurrentBridge+1))==1)
			{
					PlayerPrefs.SetInt ("ChosenBridge", CurrentBridge+1);
					PlayerPrefs.SetInt ("ChosenLevel", 0);
					Application.LoadLevel(1);
			}
			else
			Application.LoadLevel (0);
		}
	}
	public void ButtonStartPressed ()
	{
		Time.timeScale = 1;
	}
	public void PausePressed ()
	{
		Time.timeScale = 0;	
	}
	/// <summary>
	/// ChosenBridge and ChosenLevel are unchanged in PlayerPrefs, so reloading scene 1 restarts the
	/// same mission.
	/// </summary>
	public void RestartLevel()
	{
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}
	public void ButtonBackToMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	/// <summary>
	/// A bridge and level pair not listed here leaves Targets as serialized and SpawnPlaceIndex at
	/// 0. Only bridge 0, level 0 shows the greetings panel.
	/// </summary>
	void InitializeMission ()
	{
		if (CurrentBridge == 0) {
			if (CurrentLevel == 0) {
				Targets = Mission_0_0;
				SpawnPlaceIndex = 0;
				GreetingsPanel.SetActive (true);
			}
			if (CurrentLevel == 1) {
				Targets = Mission_0_1;
				SpawnPlaceIndex = 1;
			}
			if (CurrentLevel == 2) {
				Targets = Mission_0_2;
				SpawnPlaceIndex = 2;
			}
		}
		if (CurrentBridge == 1) {
			if (CurrentLevel == 0) {
				Targets = Mission_1_0;
				SpawnPlaceIndex = 3;
			}
			if (CurrentLevel == 1) {
				Targets = Mission_1_1;
				SpawnPlaceIndex = 4;
			}
			if (CurrentLevel == 2) {
				Targets = Mission_1_2;
				SpawnPlaceIndex = 5;
			}
			if (CurrentLevel == 3) {
				Targets = Mission_1_3;
				SpawnPlaceIndex = 6;
			}
			if (CurrentLevel == 4) {
				Targets = Mission_1_4;
				SpawnPlaceIndex = 7;
			}
		}
		if (CurrentBridge == 2) {
			if (CurrentLevel == 0) {
				Targets = Mission_2_0;
				SpawnPlaceIndex = 8;
			}
			if (CurrentLevel == 1) {
				Targets = Mission_2_1;
				SpawnPlaceIndex = 9;
			}
			if (CurrentLevel == 2) {
				Targets = Mission_2_2;
				SpawnPlaceIndex = 10;
			}
			if (CurrentLevel == 3) {
				Targets = Mission_2_3;
				SpawnPlaceIndex = 11;
			}
			if (CurrentLevel == 4) {
				Targets = Mission_2_4;
				SpawnPlaceIndex = 12;
			}
		}
		if (CurrentBridge == 3) {
			if (CurrentLevel == 0) {
				Targets = Mission_3_0;
				SpawnPlaceIndex = 13;
			}
			if (CurrentLevel == 1) {
				Targets = Mission_3_1;
				SpawnPlaceIndex = 14;
			}
			if (CurrentLevel == 2) {
				Targets = Mission_3_2;
				SpawnPlaceIndex = 15;
			}
			if (CurrentLevel == 3) {
				Targets = Mission_3_3;
				SpawnPlaceIndex = 16;
			}
			if (CurrentLevel == 4) {
				Targets = Mission_3_4;
				SpawnPlaceIndex = 17;
			}
		}
		if (CurrentBridge == 4) {
			if (CurrentLevel == 0) {
				Targets = Mission_4_0;
				SpawnPlaceIndex = 18;
			}
			if (CurrentLevel == 1) {
				Targets = Mission_4_1;
				SpawnPlaceIndex = 19;
			}
			if (CurrentLevel == 2) {
				Targets = Mission_4_2;
				SpawnPlaceIndex = 20;
			}
			if (CurrentLevel == 3) {
				Targets = Mission_4_3;
				SpawnPlaceIndex = 21;
			}
			if (CurrentLevel == 4) {
				Targets = Mission_4_4;
				SpawnPlaceIndex = 22;
			}
			if (CurrentLevel == 5) {
				Targets = Mission_4_5;
				SpawnPlaceIndex = 23;
			}
			if (CurrentLevel == 6) {
				Targets = Mission_4_6;
				SpawnPlaceIndex = 24;
			}
			if (CurrentLevel == 7) {
				Targets = Mission_4_7;
				SpawnPlaceIndex = 25;
			}
			if (CurrentLevel == 8) {
				Targets = Mission_4_8;
				SpawnPlaceIndex = 26;
			}
		}
		// The crane is placed before spawning because the first piece's position is computed from
		// the crane's transform.
		Crane.transform.position = CraneSpawnPoints [SpawnPlaceIndex].position;
		Crane.transform.rotation = CraneSpawnPoints [SpawnPlaceIndex].rotation;
		// Only the parent of Targets[0] is activated, so the level's slots are expected to share
		// it. Every slot after the first is then hidden.
		Targets [0].transform.parent.gameObject.SetActive (true);
		for (int i = 1; i < Targets.Length; i++) {
			Targets [i].SetActive (false);
		}
		Targets [0].SetActive (true);
		// As in PiecePlaced, the clone is made before the slot gets layer 14, the trigger flag and
		// the red texture.
		SinglePiece = Instantiate (Targets [0], Crane.transform.position + Crane.transform.up * 15 + Vector3.up * 3, Targets [0].transform.rotation)as GameObject;
		Targets [0].gameObject.layer = 14;
		Targets [0].gameObject.GetComponent<Collider> ().isTrigger = true;
		Targets [0].GetComponent<Renderer>().material.mainTexture = RedTexture;
	}
}
