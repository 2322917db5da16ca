using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour {
    static LevelGenerator _instance;

    /// <summary>
    /// Finds the scene's LevelGenerator on first use and caches it; while none exists the getter
    /// returns null and searches again on every call.
    /// </summary>
    public static LevelGenerator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(LevelGenerator)) as LevelGenerator;
            }

            return _instance;
        }
    }


    [Header("Генерация уровня")]
    public Transform[] cellsG;
    public Transform[] wallsG;
    /// <summary>
    /// The A lists are pools of pieces still standing, and Randomize moves its picks out of them
    /// into the matching D list.
    /// </summary>
    public List<GameObject> cellsListA;
    /// <summary>
    /// The D lists hold the pieces removed for the player to place, in order; entry 0 is the
    /// current target and is removed once it has settled.
    /// </summary>
    public List<GameObject> cellsListD;
    public List<GameObject> wallsListA;
    public List<GameObject> wallsListD;
    /// <summary>
    /// RandomK is drawn from RandomLow up to RandomHight - 1 and sets how many walls, and how many
    /// floor pieces, are removed.
    /// </summary>
    public int RandomK;
    public int RandomLow;
    public int RandomHight;
    /// <summary>
    /// currentK counts the accepted picks in the crane branch of Randomize.
    /// </summary>
    public int currentK;
    public int CurrentLvl;
    public CreatorObj creatorObj;
    public TransportObj transportObj;
    public GameObject TopHookPos;
    [Header("объекты")]
    public Transform[] MissionObjCell;
    public Transform[] MissionObjWall;
    public GameObject[] lvlObject;
    public GameObject[] transportsObj;
    public Material AlphaMat;
    public Transform[] StartPos;
    public GameObject crane;
    public GameObject towerCrane;
    public GameObject hook;

    public GameObject TcScreen;
    public GameObject cSreen;

    public GameObject[] cranePos;
    /// <summary>
    /// radius / 2 is integer division, so radius 7 gives a clear zone of 3 units around the crane.
    /// </summary>
    public int radius;

    public GameObject[] Glass;
    public GameObject[] Ceilings;
    public GameObject[] CameraPos;
    public GameObject CameraLook;

    [Header("объекты")]
    public float HardnessDistance;
    public float hDistance;
    public float lDistance;
    public float wDistance;

    public float yRot;
    public bool finish;
    public bool Pass;
    /// <summary>
    /// The slot pose that FinishMission saves and FinishRotate eases back to.
    /// </summary>
    Vector3 pos;
    Quaternion rot;
    Vector3 scale;
    /// <summary>
    /// True during the wall phase, false during the floor phase.
    /// </summary>
    bool wallorcell = true;
    float timer;
    /// <summary>
    /// Set by LoadLvl on stage 3 and later (CurrentLvl above 1), where the mobile crane is used.
    /// </summary>
    bool craneState;

    public GameObject GlassButton;
    public Text StartText;

    public GameObject ScoreTextMesh;

    public GrabTheRope GR;

    public void GetMassive()
    {
        // GetComponentsInChildren returns the root's own Transform first, which is why the
        // Randomize loops start at index 1.
        cellsG = MissionObjCell[CurrentLvl].GetComponentsInChildren<Transform>();
        wallsG = MissionObjWall[CurrentLvl].GetComponentsInChildren<Transform>();    
    }
    public void loadEasy()
    {
       
    }
    public void loadHard()
    {
       
    }
    public void Randomize()
    {        
        RandomK = Random.Range(RandomLow, RandomHight);
        for (int i = 1; i < cellsG.Length; i++)
        {            
            cellsListA.Add(cellsG[i].gameObject);
            // Pieces within radius/2 of the crane are hidden here; only the crane branch below
            // also keeps them from being picked.
            if ((cellsG[i].gameObject.transform.position - crane.gameObject.transform.position).magnitude < (radius/2))
            {
                cellsG[i].gameObject.SetActive(false);
            }
        }
        for (int i = 1; i < wallsG.Length; i++)
        {
            wallsListA.Add(wallsG[i].gameObject);
            if ((wallsG[i].gameObject.transform.position - crane.gameObject.transform.position).magnitude < (radius / 2))
            {
                wallsG[i].gameObject.SetActive(false);
            }
        }
        if (!craneState)
        {
            // Tower-crane stages take RandomK random pieces out of each pool and hide them;
            // integer Random.Range gives r from 1 to Count-1, so pool entry 0 is not drawn.
            for (int i = 0; i < RandomK; i++)
            {
                int r = Random.Range(1, cellsListA.Count);
                cellsListD.Add(cellsListA[r].gameObject);
                cellsListA.Remove(cellsListA[r].gameObject);
                cellsListD[i].SetActive(false);
            }
            for (int i = 0; i < RandomK; i++)
            {
                int r = Random.Range(1, wallsListA.Count);
                wallsListD.Add(wallsListA[r].gameObject);
                wallsListA.Remove(wallsListA[r].gameObject);
                wallsListD[i].SetActive(false);
            }
        }
        else
        {
            if (cellsListA.Count > 0)
            {
                // Crane stages remove every drawn piece from the pool, but only pieces farther
                // than radius/2 from the crane become targets, until RandomK are accepted.
                while (currentK < RandomK)
                {
                    int r = Random.Range(1, cellsListA.Count);
                    if ((cellsListA[r].gameObject.transform.position - crane.gameObject.transform.position).magnitude > (radius / 2))
                    {
                        cellsListD.Add(cellsListA[r].gameObject);
                        cellsListD[currentK].SetActive(false);
                        currentK++;
                    }
                    cellsListA.Remove(cellsListA[r].gameObject); 
                }
            }
            // currentK starts again at 0 because it also indexes the newly filled wallsListD.
            currentK = 0;
            while (currentK < RandomK)
            {
                int r = Random.Range(1, wallsListA.Count);
                if ((wallsListA[r].gameObject.transform.position - crane.gameObject.transform.position).magnitude > (radius / 2))
                {
                    wallsListD.Add(wallsListA[r].gameObject);
                    wallsListD[currentK].SetActive(false);
                    currentK++;
                }
                wallsListA.Remove(wallsListA[r]); 
            }
        }
    }
    public void GetNewBlockWall(){
        // Switches to the wall transport, detaches it from the hook parent and makes its body
        // non-kinematic so physics moves it again.
        TopHookPos.SetActive(true);        
        transportsObj[1].SetActive(false);
        transportsObj[0].SetActive(true);
        transportObj = transportsObj[0].GetComponent<TransportObj>();
        transportObj.GetComponent<Rigidbody>().isKinematic = false;
        transportObj.transform.parent = null;
        // creatorObj and the transport both take the target's mesh and material, so the carried
        // piece matches its slot.
        creatorObj.mesh.mesh = wallsListD[0].GetComponent<MeshFilter>().mesh;
        creatorObj.meshrend.material = wallsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.mesh.mesh = wallsListD[0].GetComponent<MeshFilter>().mesh;
        transportObj.meshrend.material = wallsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.ResetCollider();
        wallsListD[0].SetActive(true);

        // The slot comes back as a ghost with no collider and AlphaMat; its real material stays on
        // the transport, and FinishMission copies it back.
        wallsListD[0].GetComponent<BoxCollider>().enabled = false;
        wallsListD[0].GetComponent<MeshRenderer>().material = AlphaMat;

        FindObjectOfType<RopeConstruct>().InPlus = false;
        FindObjectOfType<RopeConstruct>().InMinus = false;
    }

    public void GetNewBlockCell()
    {
        TopHookPos.SetActive(true);        
        // Same steps as GetNewBlockWall, but with transport 1 and cellsListD, and without
        // resetting the RopeConstruct flags.
        transportsObj[0].SetActive(false);
        transportsObj[1].SetActive(true);

        transportObj = transportsObj[1].GetComponent<TransportObj>();
        transportObj.GetComponent<Rigidbody>().isKinematic = false;
        transportObj.transform.parent = null;
        creatorObj.mesh.mesh = cellsListD[0].GetComponent<MeshFilter>().mesh;
        creatorObj.meshrend.material = cellsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.mesh.mesh = cellsListD[0].GetComponent<MeshFilter>().mesh;
        transportObj.meshrend.material = cellsListD[0].GetComponent<MeshRenderer>().material;
        transportObj.ResetCollider();
        cellsListD[0].SetActive(true);
        cellsListD[0].GetComponent<BoxCollider>().enabled = false;
        cellsListD[0].GetComponent<MeshRenderer>().material = AlphaMat;
    }

    public void LoadLvl()
    {
        // Only the current stage's wall set stays visible.
        CurrentLvl = GameManager.Instance.CurrentBridge;
        for (int i = 0; i < MissionObjWall.Length; i++)
        {
            MissionObjWall[i].gameObject.SetActive(false);
        }
        MissionObjWall[CurrentLvl].gameObject.SetActive(true);
        // With the bound (CurrentLvl+1)*2-1 and step 2, two lvlObject entries are shown per stage
        // up to this one: CurrentLvl 2 gives i = 0, 2 and 4, so entries 0 to 5.
        for (int i = 0; i < ((CurrentLvl + 1) * 2)-1; i += 2)
        {
            lvlObject[i].SetActive(true);
            lvlObject[i + 1].SetActive(true);
        }    
 
        // Stages 3 and up use the mobile crane placed at cranePos[CurrentLvl-2]; the first two
        // stages use the tower crane.
        if( CurrentLvl > 1)
        {     
            hook.SetActive(true);
            crane.SetActive(true);
            towerCrane.SetActive(false);

            TcScreen.SetActive(false);
            cSreen.SetActive(true);
            crane.transform.position = cranePos[CurrentLvl-2].transform.position;
            craneState = true;
            crane.SetActive(true);
            hook.GetComponent<Rigidbody>().isKinematic = false;
        }
        else
        {
            hook.SetActive(false);            
            TcScreen.SetActive(true);
            cSreen.SetActive(false);
            crane.SetActive(false);
            towerCrane.SetActive(true);
            hook.GetComponent<Rigidbody>().isKinematic = false;
        }      
        // Parks both transports under TopHookPos, moves the hook to this stage's start point and
        // hides it until GetNewBlockWall shows it.
        transportsObj[0].transform.parent = TopHookPos.transform;
        transportsObj[1].transform.parent = TopHookPos.transform;
        TopHookPos.transform.parent = null;
        transportObj.transform.parent = TopHookPos.transform;
        transportObj.GetComponent<Rigidbody>().isKinematic = true;       
        TopHookPos.transform.position = StartPos[CurrentLvl].position;         
        TopHookPos.SetActive(false);
        // The stage number is shown as CurrentLvl+1.
        StartText.text = "You've got the investment package: " + GameManager.Instance.playerInfo.Score + ". You should build "+(CurrentLvl+1) +" stage of the greatest skyscraper in history";
    }

    public void MissionCheck()
    {
        // Walls are checked while wallorcell is set and walls remain; otherwise the floor target
        // is checked.
        if (wallorcell && wallsListD.Count > 0)
        {
            // The tests must pass in turn: full distance, then the x, z and y gaps, then the z
            // angle. For example, with HardnessDistance 1 a gap of (0.3, 0.2, 0.4), about 0.54
            // long, passes only if wDistance is above 0.3, lDistance above 0.4 and hDistance above
            // 0.2.
            if ((transportObj.transform.position - wallsListD[0].transform.position).magnitude < HardnessDistance)
            {
                if (Mathf.Abs(transportObj.transform.position.x - wallsListD[0].transform.position.x) < wDistance)
                {
                    if (Mathf.Abs(transportObj.transform.position.z - wallsListD[0].transform.position.z) < lDistance)
                    {
                        if (Mathf.Abs(transportObj.transform.position.y - wallsListD[0].transform.position.y) < hDistance)
                        {
                            // DeltaAngle takes the short way round, so 359° against 1° counts as 2 apart.
                            if (Mathf.Abs(Mathf.DeltaAngle(transportObj.transform.eulerAngles.z, wallsListD[0].transform.eulerAngles.z)) < yRot)
                            {
                                // Pass stops Update from checking again, and FinishMission sets
                                // finish so that the settling step runs.
                                Pass = true;
                                FinishMission();
                            }
                        }
                    }
                }
            }
        }
        else if (cellsListD.Count > 0)
        {
            // The same chain of tests, run against the floor target.
            if ((transportObj.transform.position - cellsListD[0].transform.position).magnitude < HardnessDistance)
            {
                if (Mathf.Abs(transportObj.transform.position.x - cellsListD[0].transform.position.x) < wDistance)
                {
                    if (Mathf.Abs(transportObj.transform.position.z - cellsListD[0].transform.position.z) < lDistance)
                    {
                        if (Mathf.Abs(transportObj.transform.position.y - cellsListD[0].transform.position.y) < hDistance)
                        {
                            if (Mathf.Abs(Mathf.DeltaAngle(transportObj.transform.eulerAngles.z, cellsListD[0].transform.eulerAngles.z)) < yRot)
                            {
                                Pass = true;
                                FinishMission();
                            }
                        }
                    }
                }
            }
        }
    }

    public void FinishMission()
    {    
        if (wallorcell)
        {
            wallsListD[0].GetComponent<BoxCollider>().enabled = false;
            wallsListD[0].GetComponent<MeshRenderer>().material = transportObj.meshrend.material;
            // Saves the slot's real pose, then moves the slot onto the transport's pose so it
            // appears where the piece was released; FinishRotate then eases it back.
            pos = wallsListD[0].transform.position;
            rot = wallsListD[0].transform.rotation;
            scale = wallsListD[0].transform.localScale;
            wallsListD[0].transform.position = transportObj.transform.position;
            wallsListD[0].transform.rotation = transportObj.transform.rotation;
            wallsListD[0].transform.localScale = transportObj.transform.localScale;
        }
        else
        {
            cellsListD[0].GetComponent<BoxCollider>().enabled = false;
            cellsListD[0].GetComponent<MeshRenderer>().material = transportObj.meshrend.material;
            pos = cellsListD[0].transform.position;
            rot = cellsListD[0].transform.rotation;
            scale = cellsListD[0].transform.localScale;
            cellsListD[0].transform.position = transportObj.transform.position;
            cellsListD[0].transform.rotation = transportObj.transform.rotation;
            cellsListD[0].transform.localScale = transportObj.transform.localScale;
        }

        // The reward is 500 at diff 0 and 1000 at diff 1, and the same sum is shown as floating
        // text.
        GameManager.Instance.playerInfo.Score += 500 + 500 * GameManager.Instance.playerInfo.diff;
        GameObject g;
        g = Instantiate (ScoreTextMesh, transportObj.gameObject.transform.position, transportObj.gameObject.transform.rotation) as GameObject;
        g.GetComponent<TextMesh>().text = "+" + (500 + 500 * GameManager.Instance.playerInfo.diff);
        
        Debug.Log("LOLO");

        // Puts the transport back under the hidden hook at the start point and makes it kinematic
        // until the next GetNewBlock call shows and frees it.
        TopHookPos.transform.parent = null;
        transportObj.transform.parent = TopHookPos.transform;
        transportObj.GetComponent<Rigidbody>().isKinematic = true;
        TopHookPos.transform.position = StartPos[CurrentLvl].position;
        TopHookPos.transform.rotation = StartPos[CurrentLvl].rotation;   
        TopHookPos.SetActive(false);        
        // Stops GrabTheRope from charging its 200-point penalty on its next rope contact.
        GR.Grab = true;        
        finish = true;
    }

    /// <summary>
    /// Lerp by Time.deltaTime closes a share of the remaining gap each frame; the piece counts as
    /// seated once position, rotation (in degrees) and scale are all within 0.05.
    /// </summary>
    public void FinishRotate()
    {        
        if (wallorcell)
        {
            
            wallsListD[0].transform.position = Vector3.Lerp(wallsListD[0].transform.position, pos, Time.deltaTime);
            wallsListD[0].transform.rotation = Quaternion.Lerp(wallsListD[0].transform.rotation, rot, Time.deltaTime);
            wallsListD[0].transform.localScale = Vector3.Lerp(wallsListD[0].transform.localScale, scale, Time.deltaTime);
            if ((wallsListD[0].transform.position - pos).magnitude < 0.05f)
            {
                if (Quaternion.Angle(wallsListD[0].transform.rotation, rot) < 0.05f)
                {
                    if ((wallsListD[0].transform.localScale - scale).magnitude < 0.05f)
                    {
                        // Once the piece has settled, clearing Pass and finish returns Update to
                        // MissionCheck, and removing entry 0 makes the next piece the target.
                        finish = false;
                        Pass = false;
                        wallsListD.Remove(wallsListD[0]);
                        if (wallsListD.Count > 0)
                        {
                            GetNewBlockWall();
                        }
                        else
                        {
                            // After the last wall, floor pieces follow; if none was drawn the
                            // stage goes straight to the glass button.
                            wallorcell = false;
                            // The floor set is switched on only at this point, after the last
                            // wall.
                            MissionObjCell[CurrentLvl].gameObject.SetActive(true);
                            if (cellsListD.Count > 0)
                            {
                                GetNewBlockCell();
                            }
                            else
                            {
                                GlassButton.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            cellsListD[0].transform.position = Vector3.Lerp(cellsListD[0].transform.position, pos, Time.deltaTime);
            cellsListD[0].transform.rotation = Quaternion.Lerp(cellsListD[0].transform.rotation, rot, Time.deltaTime);
            cellsListD[0].transform.localScale = Vector3.Lerp(cellsListD[0].transform.localScale, scale, Time.deltaTime);
            if ((cellsListD[0].transform.position - pos).magnitude < 0.05f)
            {
                if (Quaternion.Angle(cellsListD[0].transform.rotation, rot) < 0.05f)
                {
                    if ((cellsListD[0].transform.localScale - scale).magnitude < 0.05f)                    
                    {
                        finish = false;
                        Pass = false;
                        cellsListD.Remove(cellsListD[0]);
                        if (cellsListD.Count > 0)
                        {
                            GetNewBlockCell();
                        }
                        else
                        {
                            // wallorcell goes back to true, so MissionCheck looks at walls again.
                            wallorcell = true;
                            GlassButton.SetActive(true);
                        }
                    }
                }
            }
        }
        
        
        
    }
    public void SetGlass()
    {
        // Moves the main camera to this stage's view before the sequence starts.
        CameraLook = Camera.main.gameObject;
        CameraLook.transform.position = CameraPos[CurrentLvl].transform.position;
        CameraLook.transform.rotation = CameraPos[CurrentLvl].transform.rotation;
        StartCoroutine(GlassWin());
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so this 5-second sequence stalls while Time.timeScale is
    /// 0.
    /// </summary>
    IEnumerator GlassWin()
    {
        GlassButton.SetActive(false);
        yield return new WaitForSeconds(1f);
        Ceilings[CurrentLvl].SetActive(true);
        yield return new WaitForSeconds(2f);
        Glass[CurrentLvl].SetActive(true);
        yield return new WaitForSeconds(2f);        
        GameManager.Instance.Win();
    }

    /// <summary>
    /// Shows again, as ghosts, every remaining wall target whose mesh is the same object as
    /// creatorObj's mesh.
    /// </summary>
    public void SetActiveObjWall()
    {
        for (int i = 0; i < wallsListD.Count; i++)
        {
            if (wallsListD[i].GetComponent<MeshFilter>().mesh == creatorObj.mesh.mesh)
            {
                wallsListD[i].SetActive(true);
                wallsListD[i].GetComponent<MeshRenderer>().material = AlphaMat;
            }
        }
        
    }

	// Use this for initialization
	void Start () {
        if (GameManager.Instance.playerInfo.diff == 0)
        {
            loadEasy();
        }
        else
        {
            loadHard();
        }
        // The order matters: LoadLvl sets CurrentLvl before GetMassive indexes with it, and
        // Randomize must fill wallsListD before GetNewBlockWall reads entry 0.
        LoadLvl();
        GetMassive();
        Randomize();
        GetNewBlockWall();
	}
	
	// Update is called once per frame
	void Update () {
        // With Pass false Update checks alignment, with Pass and finish both true it settles the
        // piece, and with Pass true but finish false it does nothing.
        if (GameManager.Instance.gameState == GameManager.GameState.Play)
        {
            if (Pass)
            {
                if (finish)
                {
                    FinishRotate();
                }
            }
            else
            {
                MissionCheck();
            }
        }
	}
}
