/*
 * Runs one crane level with no barge and no second crane. InitializeMission picks the target array
 * and spawn index from the chosen bridge and level, places the crane, and spawns a copy of the
 * current target relative to the crane. The target itself is tinted red, put on layer 14 and made
 * a trigger. PiecePlaced advances through Targets and calls Win after the last one. Win and the
 * buttons use "LevelStars1_" and "BridgeLock1_" keys and load scene index 2 for levels.
 */
using UnityEngine;

public class BB_MissionManager_Winter : MonoBehaviour
{
    public Texture RedTexture;

    public GameObject[] Mission_0_0;
    public GameObject[] Mission_0_1;
    public GameObject[] Mission_0_2;
    public GameObject[] Mission_0_3;

    public GameObject[] Mission_1_0;
    public GameObject[] Mission_1_1;
    public GameObject[] Mission_1_2;
    public GameObject[] Mission_1_3;
    public GameObject[] Mission_1_4;
    public GameObject[] Mission_1_5;
    public GameObject[] Mission_1_6;

    public GameObject[] Mission_2_0;
    public GameObject[] Mission_2_1;
    public GameObject[] Mission_2_2;
    public GameObject[] Mission_2_3;
    public GameObject[] Mission_2_4;
    public GameObject[] Mission_2_5;
    public GameObject[] Mission_2_6;
    public GameObject[] Mission_2_7;
    public GameObject[] Mission_2_8;
    public GameObject[] Mission_2_9;

    /// <summary>
    /// Targets is the chosen mission array and CurrentTarget is the index of the piece being
    /// placed; CurrentTarget equals Targets.Length once the level is won.
    /// </summary>
    public GameObject[] Targets;
    public GameObject SinglePiece;
    /// <summary>
    /// Indexed by SpawnPlaceIndex, which runs from 0 to 20, so it needs at least 21 entries.
    /// </summary>
    public Transform[] CraneSpawnPoints;
    private int SpawnPlaceIndex;

    public GameObject Crane;

    private int CurrentBridge;
    private int CurrentLevel;
    public int CurrentTarget;

    public GameObject WinPanel;
    public GameObject GreetingsPanel;
    private int i;

    // Use this for initialization
    void Start()
    {
        // Unset keys read as 0, which selects bridge 0 level 0 and shows the greetings panel.
        CurrentBridge = PlayerPrefs.GetInt("ChosenBridge");
        CurrentLevel = PlayerPrefs.GetInt("ChosenLevel");
        InitializeMission();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Copies spawn at the crane's position and are not given a parent here. Each copy is
    /// instantiated before the target gets the red texture, layer 14 and the trigger flag, so it
    /// keeps none of them. A call made after the last target has been passed runs Win again.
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
                SinglePiece = Instantiate(
                    Targets[CurrentTarget],
                    Crane.transform.position,
                    Targets[CurrentTarget].transform.rotation) as GameObject;
                Bounds bounds = SinglePiece.GetComponent<MeshFilter>().mesh.bounds;
                // The copy is offset by minus its mesh bounds center scaled by 0.0075 along its
                // own axes. It then moves 15 units along the crane's up axis plus 3 world units
                // up; with the crane upright, that is 18 units straight above the crane.
                SinglePiece.transform.Translate(-bounds.center * 0.0075f, Space.Self);
                SinglePiece.transform.Translate(Crane.transform.up * 15 + Vector3.up * 3, Space.World);

                Targets[CurrentTarget].GetComponent<Renderer>().material.mainTexture = RedTexture;
                Targets[CurrentTarget].gameObject.layer = 14;
                Targets[CurrentTarget].GetComponent<Collider>().isTrigger = true;
            }
        }
        else
        {
            Win();
        }
    }

    /// <summary>
    /// Example for bridge 0 level 3: sets "LevelStars1_0_3" to 3 and adds 500 to money, then checks
    /// "LevelStars1_0_4". If that key exists, a stored 4 becomes 0. If it is absent and
    /// "BridgeLock1_1" is 1, "LevelStars1_1_0" gets the same 4-to-0 change. timeScale 0 then
    /// freezes time-scaled motion behind WinPanel.
    /// </summary>
    private void Win()
    {
        PlayerPrefs.SetInt("LevelStars1_" + CurrentBridge + "_" + CurrentLevel, 3);
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 500);

        if (PlayerPrefs.HasKey("LevelStars1_" + CurrentBridge + "_" + (CurrentLevel + 1)))
        {
            if (PlayerPrefs.GetInt("LevelStars1_" + CurrentBridge + "_" + (CurrentLevel + 1)) == 4)
            {
                PlayerPrefs.SetInt("LevelStars1_" + CurrentBridge + "_" + (CurrentLevel + 1), 0);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("BridgeLock1_" + (CurrentBridge + 1)) == 1)
            {
                PlayerPrefs.SetInt("BridgeLock1_" + (CurrentBridge + 1), 1);
                if (PlayerPrefs.GetInt("LevelStars1_" + ((CurrentBridge + 1) + "_" + 0)) == 4)
                {
                    PlayerPrefs.SetInt("LevelStars1_" + ((CurrentBridge + 1) + "_" + 0), 0);
                }
            }
        }
        WinPanel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Uses the same next-key test as Win. On the same-bridge path, PlayerPrefs.Save writes the
    /// chosen bridge and level to storage before the load. timeScale is reset first because it is
    /// global and survives the scene change.
    /// </summary>
    public void ButtonWinNext()
    {
        Time.timeScale = 1;

        if (PlayerPrefs.HasKey("LevelStars1_" + CurrentBridge + "_" + (CurrentLevel + 1)))
        {
            PlayerPrefs.SetInt("ChosenBridge", CurrentBridge);
            PlayerPrefs.SetInt("ChosenLevel", CurrentLevel + 1);
            PlayerPrefs.Save();
            Application.LoadLevel(2);
        }
        else
        {
            if (PlayerPrefs.GetInt("BridgeLock1_" + (CurrentBridge + 1)) == 1)
            {
                PlayerPrefs.SetInt("ChosenBridge", CurrentBridge + 1);
                PlayerPrefs.SetInt("ChosenLevel", 0);
                Application.LoadLevel(2);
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
    /// Reloads scene index 2, the level index ButtonWinNext also loads, with timeScale back at 1.
    /// </summary>
    public void RestartLevel()
    {
        Time.timeScale = 1;
        Application.LoadLevel(2);
    }

    public void ButtonBackToMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Spawn index offsets: bridge 0 uses 0-3, bridge 1 uses level + 4 (4-10), and bridge 2 uses
    /// level + 11 (11-20); for example, bridge 2 level 5 gives 16. A pair that matches nothing
    /// leaves Targets at its serialized value and SpawnPlaceIndex at 0.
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
        }
        if (CurrentBridge == 1)
        {
            if (CurrentLevel == 0)
            {
                Targets = Mission_1_0;
                SpawnPlaceIndex = 4;
            }
            if (CurrentLevel == 1)
            {
                Targets = Mission_1_1;
                SpawnPlaceIndex = 5;
            }
            if (CurrentLevel == 2)
            {
                Targets = Mission_1_2;
                SpawnPlaceIndex = 6;
            }
            if (CurrentLevel == 3)
            {
                Targets = Mission_1_3;
                SpawnPlaceIndex = 7;
            }
            if (CurrentLevel == 4)
            {
                Targets = Mission_1_4;
                SpawnPlaceIndex = 8;
            }
            if (CurrentLevel == 5)
            {
                Targets = Mission_1_5;
                SpawnPlaceIndex = 9;
            }
            if (CurrentLevel == 6)
            {
                Targets = Mission_1_6;
                SpawnPlaceIndex = 10;
            }
        }
        if (CurrentBridge == 2)
        {
            if (CurrentLevel == 0)
            {
                Targets = Mission_2_0;
                SpawnPlaceIndex = 11;
            }
            if (CurrentLevel == 1)
            {
                Targets = Mission_2_1;
                SpawnPlaceIndex = 12;
            }
            if (CurrentLevel == 2)
            {
                Targets = Mission_2_2;
                SpawnPlaceIndex = 13;
            }
            if (CurrentLevel == 3)
            {
                Targets = Mission_2_3;
                SpawnPlaceIndex = 14;
            }
            if (CurrentLevel == 4)
            {
                Targets = Mission_2_4;
                SpawnPlaceIndex = 15;
            }
            if (CurrentLevel == 5)
            {
                Targets = Mission_2_5;
                SpawnPlaceIndex = 16;
            }
            if (CurrentLevel == 6)
            {
                Targets = Mission_2_6;
                SpawnPlaceIndex = 17;
            }
            if (CurrentLevel == 7)
            {
                Targets = Mission_2_7;
                SpawnPlaceIndex = 18;
            }
            if (CurrentLevel == 8)
            {
                Targets = Mission_2_8;
                SpawnPlaceIndex = 19;
            }
            if (CurrentLevel == 9)
            {
                Targets = Mission_2_9;
                SpawnPlaceIndex = 20;
            }
        }

        // The crane must be placed first, because the first copy below is spawned from its
        // position and up axis.
        Crane.transform.position = CraneSpawnPoints[SpawnPlaceIndex].position;
        Crane.transform.rotation = CraneSpawnPoints[SpawnPlaceIndex].rotation;

        // A child cannot be active in the hierarchy under an inactive parent, so the first
        // target's parent is switched on before each target after index 0 is hidden.
        Targets[0].transform.parent.gameObject.SetActive(true);
        for (int i = 1; i < Targets.Length; i++)
            Targets[i].SetActive(false);

        Targets[0].SetActive(true);
        // This copy is taken before Targets[0] gets layer 14, the red texture and the trigger
        // flag.
        SinglePiece = Instantiate(
            Targets[0],
            Crane.transform.position,
            Targets[0].transform.rotation) as GameObject;
        // Layer 14 is what BB_TowerCraneControls checks in its downward raycast to set its
        // placed-piece flag.
        Targets[0].gameObject.layer = 14;
        Bounds bounds = SinglePiece.GetComponent<MeshFilter>().mesh.bounds;
        SinglePiece.transform.Translate(-bounds.center * 0.0075f, Space.Self);
                // The first piece rises 2 world units instead of 3.
                SinglePiece.transform.Translate(Crane.transform.up * 15 + Vector3.up * 2, Space.World);

        Targets[0].GetComponent<Renderer>().material.mainTexture = RedTexture;
        Targets[0].GetComponent<Collider>().isTrigger = true;
    }
}
