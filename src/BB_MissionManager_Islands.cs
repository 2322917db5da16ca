/*
 * Runs one crane level. On start it reads the chosen bridge and level from PlayerPrefs and picks
 * the matching target array and spawn index. It then places the crane and barge and spawns a
 * movable copy of the first target on the barge, while the target itself is tinted red and made a
 * trigger. PiecePlaced is called each time a piece is set down: it retires the current target,
 * readies the next one the same way, and calls Win after the last. Win stores stars and money and
 * pauses with timeScale 0, and every button handler sets timeScale back to 1 before loading a
 * scene. On level index 4 of each bridge, SetActiveDerekCrane swaps in the second crane and a
 * fixed camera.
 */
using UnityEngine;

public class BB_MissionManager_Islands : MonoBehaviour
{
    public Texture RedTexture;

    /// <summary>
    /// Each array is named bridge_level. InitializeMission copies one of these references into
    /// Targets, so each array must list its pieces in placing order and hold at least one element.
    /// </summary>
    public GameObject[] Mission_0_0;
    public GameObject[] Mission_0_1;
    public GameObject[] Mission_0_2;
    public GameObject[] Mission_0_3;
    public GameObject[] Mission_0_4;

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


    /// <summary>
    /// Targets is the active mission. CurrentTarget indexes the piece now being placed; it starts
    /// at 0 and reaches Targets.Length when the level is won.
    /// </summary>
    public GameObject[] Targets;
    public GameObject SinglePiece;

    /// <summary>
    /// Both arrays are indexed by SpawnPlaceIndex, which runs from 0 to 14, so each needs at least
    /// 15 entries in matching order.
    /// </summary>
    public Transform[] CraneSpawnPoints;
    public Transform[] BargePlaces;
    private int SpawnPlaceIndex;


    public GameObject Crane;
    public GameObject StrangeCrane;
    public GameObject Barge;
    public GameObject DerekCameraButton;

    public RectTransform TowerCraneJoystick;

    public Transform CameraDerekDefault;
    public GameObject Camer;

    /// <summary>
    /// Set by SetActiveDerekCrane; while true, PiecePlaced moves the barge under each new target.
    /// </summary>
    public bool DerekLevel;
    public BB_DerekCraneControls BB_DCC;

    private int CurrentBridge;
    private int CurrentLevel;
    public int CurrentTarget;

    public GameObject WinPanel;
    public GameObject GreetingsPanel;
    private int i;
    void Start()
    {
        // Unset keys read as 0, which selects bridge 0 level 0 and shows the greetings panel.
        CurrentBridge = PlayerPrefs.GetInt("ChosenBridge");
        CurrentLevel = PlayerPrefs.GetInt("ChosenLevel");

        InitializeMission();
    }

    void Update()
    {
    }

    /// <summary>
    /// Each call hides the current target and advances CurrentTarget. The copy is instantiated
    /// before the red texture and trigger flag are applied to the new target, so it keeps the
    /// original material and a solid collider. A call made after the last target has already been
    /// passed goes straight to Win again.
    /// </summary>
    public void PiecePlaced()
    {
        if (CurrentTarget < Targets.Length)
        {
            Targets[CurrentTarget].SetActive(false);

            CurrentTarget++;

            if (CurrentTarget == Targets.Length)
            {
                Win();
            }
            else
            {
                Targets[CurrentTarget].gameObject.SetActive(true);
                Targets[CurrentTarget].gameObject.layer = 14;

                if (DerekLevel)
                {
                    // Example: a target at (50, 20, 30) puts the barge at (50, 10, 23). The barge
                    // is moved before Instantiate reads its position, so the new piece spawns on
                    // it at its new place.
                    Barge.transform.position = Targets[CurrentTarget].transform.position + Vector3.up * -10 + Vector3.forward * -7;
                    // Keeps the minimum x one unit past the new target, the same rule
                    // SetActiveDerekCrane uses for the first target.
                    BB_DCC.x_limit_Min = Targets[CurrentTarget].transform.position.x + 1f;
                }

                SinglePiece = Instantiate(
                    Targets[CurrentTarget],
                    Barge.transform.position,
                    Targets[CurrentTarget].transform.rotation) as GameObject;

                
                // Mesh bounds are in mesh space. The copy is shifted by minus their center scaled
                // by 0.0075 along its own axes, then lifted 4 world units.
                Bounds bounds = SinglePiece.GetComponent<MeshFilter>().mesh.bounds;

                SinglePiece.transform.Translate(-bounds.center * 0.0075f, Space.Self);
                SinglePiece.transform.Translate(Vector3.up * 4, Space.World);
                // Parenting to the barge makes the waiting piece follow any later barge movement.
                SinglePiece.transform.SetParent(Barge.transform);
                SinglePiece.SetActive(true);

                Targets[CurrentTarget].GetComponent<Renderer>().material.mainTexture = RedTexture;
                Targets[CurrentTarget].GetComponent<Collider>().isTrigger = true;
            }
        }
        else
        {
            Win();
        }
    }

    /// <summary>
    /// Example for bridge 1 level 2: sets "LevelStars2_1_2" to 3 and adds 500 to money. If
    /// "LevelStars2_1_3" exists and holds 4, it becomes 0. If that key is absent, level 0 of bridge
    /// 2 gets the same 4-to-0 change, but only when "BridgeLock2_2" is 1. timeScale 0 then freezes
    /// time-scaled motion while WinPanel shows.
    /// </summary>
    void Win()
    {
        PlayerPrefs.SetInt("LevelStars2_" + CurrentBridge + "_" + CurrentLevel, 3);
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 500);

        if (PlayerPrefs.HasKey("LevelStars2_" + CurrentBridge + "_" + (CurrentLevel + 1)))
        {
            if (PlayerPrefs.GetInt("LevelStars2_" + CurrentBridge + "_" + (CurrentLevel + 1)) == 4)
            {
                PlayerPrefs.SetInt("LevelStars2_" + CurrentBridge + "_" + (CurrentLevel + 1), 0);
            }
        }
        else
        {
            if (PlayerPrefs.HasKey("BridgeLock2_" + (CurrentBridge + 1)) &&
                PlayerPrefs.GetInt("BridgeLock2_" + (CurrentBridge + 1)) == 1)
            {
                if (PlayerPrefs.GetInt("LevelStars2_" + ((CurrentBridge + 1) + "_" + 0)) == 4)
                {
                    PlayerPrefs.SetInt("LevelStars2_" + ((CurrentBridge + 1) + "_" + 0), 0);
                }
            }
        }
        WinPanel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Uses the same key test as Win to pick what comes next. It loads the next level on this
    /// bridge if that level's stars key exists, else level 0 of the next bridge when its lock key
    /// is 1, else scene 0. timeScale is reset first because it is global and stays 0 across a scene
    /// load.
    /// </summary>
    public void ButtonWinNext()
    {
        Time.timeScale = 1;

        if (PlayerPrefs.HasKey("LevelStars2_" + CurrentBridge + "_" + (CurrentLevel + 1)))
        {
            PlayerPrefs.SetInt("ChosenBridge", CurrentBridge);
            PlayerPrefs.SetInt("ChosenLevel", CurrentLevel + 1);
            Application.LoadLevel(3);
        }
        else
        {
            if (PlayerPrefs.GetInt("BridgeLock2_" + (CurrentBridge + 1)) == 1)
            {
                PlayerPrefs.SetInt("ChosenBridge", CurrentBridge + 1);
                PlayerPrefs.SetInt("ChosenLevel", 0);
                Application.LoadLevel(3);
            }
            else
            {
                Application.LoadLevel(0);
            }
        }
    }

    public void ButtonStartPressed()
    {
        Time.timeScale = 1;
    }

    public void PausePressed()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Reloads scene index 3, the index ButtonWinNext loads for a level. Restoring timeScale to 1
    /// keeps the reloaded scene from staying frozen after a pause or win.
    /// </summary>
    public void RestartLevel()
    {
        Time.timeScale = 1;
        Application.LoadLevel(3);
    }

    public void ButtonBackToMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }
    /// <summary>
    /// Needs Targets already assigned because it reads Targets[0]; InitializeMission calls it right
    /// after choosing the array. It moves the joystick to (-1000, -1000) and parents the camera to
    /// CameraDerekDefault, so the camera follows that transform from then on. The x limits on
    /// BB_DCC run from the first target's x plus 1 up to the crane's spawn x.
    /// </summary>
    void SetActiveDerekCrane()
    {	
		TowerCraneJoystick.anchoredPosition = new Vector2 (-1000, -1000);
        DerekCameraButton.SetActive(true);
        StrangeCrane.SetActive(true);
        StrangeCrane.transform.position = CraneSpawnPoints[SpawnPlaceIndex].position;

        Crane.SetActive(false);

        Camer.transform.position = CameraDerekDefault.position;
        Camer.transform.rotation = CameraDerekDefault.rotation;

        Camer.transform.SetParent(CameraDerekDefault);

        DerekLevel = true;

        BB_DCC.x_limit_Max = StrangeCrane.transform.position.x;
        BB_DCC.x_limit_Min = Targets[0].transform.position.x + 1f;
    }
    /// <summary>
    /// The spawn index is bridge * 5 + level; for example, bridge 1 level 3 gives 8. No pair
    /// outside bridges 0-2 and levels 0-4 matches, and then Targets keeps its serialized value and
    /// SpawnPlaceIndex stays 0.
    /// </summary>
    void InitializeMission()
    {
		
        if (CurrentBridge == 0)
        {
            if (CurrentLevel == 0)
            {
                Targets = Mission_0_0;
                SpawnPlaceIndex = 0;
                GreetingsPanel.SetActive(true);
            }
            if (CurrentLevel == 1)
            {
                Targets = Mission_0_1;
                SpawnPlaceIndex = 1;
            }
            if (CurrentLevel == 2)
            {
                Targets = Mission_0_2;
                SpawnPlaceIndex = 2;
            }
			
            if (CurrentLevel == 3)
            {
                Targets = Mission_0_3;
                SpawnPlaceIndex = 3;
            }
            if (CurrentLevel == 4)
            {
                Targets = Mission_0_4;
                SpawnPlaceIndex = 4;
                SetActiveDerekCrane();
            }
        }
        if (CurrentBridge == 1)
        {
            if (CurrentLevel == 0)
            {
                Targets = Mission_1_0;
                SpawnPlaceIndex = 5;
            }
            if (CurrentLevel == 1)
            {
                Targets = Mission_1_1;
                SpawnPlaceIndex = 6;
            }
            if (CurrentLevel == 2)
            {
                Targets = Mission_1_2;
                SpawnPlaceIndex = 7;
            }
            if (CurrentLevel == 3)
            {
                Targets = Mission_1_3;
                SpawnPlaceIndex = 8;
            }
            if (CurrentLevel == 4)
            {
                Targets = Mission_1_4;
                SpawnPlaceIndex = 9;
                SetActiveDerekCrane();
            }
        }
        if (CurrentBridge == 2)
        {
            if (CurrentLevel == 0)
            {
                Targets = Mission_2_0;
                SpawnPlaceIndex = 10;
            }
            if (CurrentLevel == 1)
            {
                Targets = Mission_2_1;
                SpawnPlaceIndex = 11;
            }
            if (CurrentLevel == 2)
            {
                Targets = Mission_2_2;
                SpawnPlaceIndex = 12;
            }
            if (CurrentLevel == 3)
            {
                Targets = Mission_2_3;
                SpawnPlaceIndex = 13;
            }
            if (CurrentLevel == 4)
            {
                Targets = Mission_2_4;
                SpawnPlaceIndex = 14;
                SetActiveDerekCrane();
            }
        }
        

        // The crane is placed even on levels where SetActiveDerekCrane has just deactivated it.
        // The barge is placed after that call, so BargePlaces sets its starting position on those
        // levels as well.
        Crane.transform.position = CraneSpawnPoints[SpawnPlaceIndex].position;
        Crane.transform.rotation = CraneSpawnPoints[SpawnPlaceIndex].rotation;

        Barge.transform.position = BargePlaces[SpawnPlaceIndex].position;
        Barge.transform.rotation = BargePlaces[SpawnPlaceIndex].rotation;

        // A child cannot be active in the hierarchy under an inactive parent, so the first
        // target's parent is switched on before the targets are toggled one by one. Every target
        // after index 0 starts hidden.
        Targets[0].transform.parent.gameObject.SetActive(true);

        for (int i = 1; i < Targets.Length; i++)
		    Targets[i].SetActive(false);

        Targets[0].SetActive(true);

        // This copy is made before Targets[0] gets layer 14, the red texture and the trigger flag,
        // so it inherits none of them.
        SinglePiece = Instantiate(Targets[0], Barge.transform.position, Targets[0].transform.rotation) as GameObject;
        
		SinglePiece.transform.SetParent(Barge.transform);

        Bounds bounds = SinglePiece.GetComponent<MeshFilter>().mesh.bounds;

        SinglePiece.transform.Translate(-bounds.center * 0.0075f, Space.Self);
        SinglePiece.transform.Translate(Vector3.up * 4, Space.World);

        Targets[0].GetComponent<Renderer>().material.mainTexture = RedTexture;
		// BB_TowerCraneControls looks for layer 14 in its downward raycast.
		Targets[0].layer = 14;
        Targets[0].GetComponent<Collider>().isTrigger = true;
    }
}
