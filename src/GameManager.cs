/*
 * Runs one game scene: it loads the chosen bridge, difficulty and starting score from PlayerPrefs,
 * tracks a play state, and switches time scale and result screens on pause, win and lose. Win
 * stores best score, furthest bridge per difficulty and a star count; the button handlers reload
 * the game scene or the menu scene, always restoring time scale to 1 first. Other scripts reach it
 * through the lazily found static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	private static GameManager _instance;

    public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;
	public GameObject screenAds;
    public GameObject Tutor1, Tutor2;
    
	public int CurrentBridge=0;
    public int CurrentLevel;

    private static Dictionary<string, int> bg;
  
    public GameState gameState;
    public PlayerData playerInfo;
  
    public Sprite[] star;
    public enum GameState
    {
        Play,
        Pause,
        Win,
        Lose
    }

    /// <summary>
    /// The first access searches the scene for a GameManager and caches it; it stays null if none
    /// exists.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
			if(_instance==null)
			{
				_instance=GameObject.FindObjectOfType<GameManager>();
			}
			return _instance;
        }
    }
    /// <summary>
    /// Data is loaded before the state switch, so the score and bridge are set when play starts.
    /// </summary>
    private void Start()
    {
        LoadPlayerData();
        playerInfo.Star = 0;
    
         ChangeState("Play");
    }

    /// <summary>
    /// While playing, the score never drops below -1.
    /// </summary>
    private void Update()
    {
        if (gameState == GameState.Play)
        {
			if(playerInfo.Score <= -1)
			{
              
				playerInfo.Score= -1;
			}
        }

    }

    /// <summary>
    /// Play sets time scale 1 and Pause sets 0; Win and Lose only change the state, and an unknown
    /// name logs a warning and leaves everything as it was.
    /// </summary>
    public void ChangeState(string state)
    {
        Debug.Log("Switch game state to " + state);
        switch (state)
        {
            case "Play":
                gameState = GameState.Play;
                Time.timeScale = 1.0f;   //   game is unpaused since game is played
               
                break;
            case "Pause":
                gameState = GameState.Pause;
                Time.timeScale = 0.0f;
          
                break;
            case "Win":
                gameState = GameState.Win;
                break;
            case "Lose":
                gameState = GameState.Lose;
                break;
            default:
                Debug.LogWarning("STATE NOT FOUND!");
                break;
        }  
    }
   
    public void LevelRestart()
    {
        Time.timeScale = 1.0f;
         
        Application.LoadLevel(1);
    }
    /// <summary>
    /// Both menu loads record param_level (0 here, 1 in LoadMenulLevel) for the menu scene to read.
    /// </summary>
    public void LoadMenu()
    {
        PlayerPrefs.SetInt("param_level", 0);
        Time.timeScale = 1.0f;
        Application.LoadLevel(0);
    }
    public void LoadMenulLevel()
    {
        PlayerPrefs.SetInt("param_level", 1);
        Time.timeScale = 1.0f;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Freezes time and swaps to the lose screen without changing gameState.
    /// </summary>
    public void Lose()
	{
        Time.timeScale = 0.0f;

        Debug.Log("Lose");
        LANRIDORFlurry.Instance.pSetEventStr("Lose");
        screenGame.SetActive(false);
        screenLose.SetActive(true);


    }


    public void Win()
    {
        gameState = GameState.Win;
        screenGame.SetActive(false);
        Time.timeScale = 1;

        // Best score is kept per bridge under "BestScore" plus the bridge number.
        if (playerInfo.Score > PlayerPrefs.GetInt("BestScore" + CurrentBridge)) PlayerPrefs.SetInt("BestScore" + GameManager.Instance.CurrentBridge, playerInfo.Score);

        // Furthest finished bridge is kept per difficulty; the default of -1 lets bridge 0 count
        // as progress.
        if (CurrentBridge > PlayerPrefs.GetInt("LevelEnded" + playerInfo.diff, -1)) PlayerPrefs.SetInt( "LevelEnded"+playerInfo.diff  , CurrentBridge);

     
        // Over 5000 gives 3 stars. 3001 to 5000 gives 2 and anything else 1, but only when fewer
        // are stored. Keys join the bridge and diff, so bridge 4 with diff 1 uses "lvl41".
        if (playerInfo.Score > 5000)
        {
            PlayerPrefs.SetInt("lvl" + CurrentBridge + playerInfo.diff, 3);
         }   else if (playerInfo.Score <= 5000 && playerInfo.Score > 3000)
         {
             if (PlayerPrefs.GetInt("lvl" + CurrentBridge + playerInfo.diff) < 2)
             {
                 PlayerPrefs.SetInt("lvl" + CurrentBridge + playerInfo.diff, 2);
             }
         }
            else if (PlayerPrefs.GetInt("lvl" + CurrentBridge + playerInfo.diff) < 1) PlayerPrefs.SetInt("lvl" + CurrentBridge + playerInfo.diff, 1);
      
        
        screenWin.SetActive(true);
        // Time runs at 1 while the records are written and is frozen only once the win screen is
        // shown.
        Time.timeScale =0;

      
    }
    /// <summary>
    /// Chooses the next bridge for the reloaded scene, wrapping after bridge 4 back to 0.
    /// </summary>
    public void ButtonWinNext()
    {
        Time.timeScale = 1.0f;
        if (CurrentBridge < 4)
        {
            PlayerPrefs.SetInt("ChosenLevel", CurrentBridge + 1);
        }
        else
        {
            PlayerPrefs.SetInt("ChosenLevel", 0);
        }
        PlayerPrefs.Save();

        Application.LoadLevel(1);
    }
    public void ButtonStartPressed()
    {
        gameState = GameState.Play;
        Time.timeScale = 1.0f;
    }
    public void PausePressed()
    {
        // The pause counter is stored in PlayerPrefs, so every third pause across sessions shows
        // an ad through the object named GBNHZshow and resets the count.
        int count = PlayerPrefs.GetInt("PauseAds");
        count = count + 1;
        PlayerPrefs.SetInt("PauseAds",count);
        if (count >= 3)
        {
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().ShowNow();
            PlayerPrefs.SetInt("PauseAds", 0);
        }

        gameState = GameState.Pause;
        Time.timeScale = 0.0f;
    }
    public void RestartLevel()
    {    
        Time.timeScale =1.0f;
        Application.LoadLevel(1);
    }
	public void ButtonBackToMenu()
	{
		Time.timeScale = 1.0f;
        Application.LoadLevel(0);
	}

    public void Tutor()
    {
        // Bridges 0 and 1 show the first tutorial; higher bridges show the second.
        if (CurrentBridge > 1)
        {
            Tutor2.SetActive(true);
        }
        else
        {
            Tutor1.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the bridge and difficulty; any stored Score is then replaced by a start score of 5000
    /// minus 2500 per difficulty step, so diff 0 gives 5000, 1 gives 2500 and 2 gives 0.
    /// </summary>
    private void LoadPlayerData()
    {
        CurrentBridge = PlayerPrefs.GetInt("ChosenLevel");
        FindObjectOfType<bestScore>().SetBest();


        if (PlayerPrefs.HasKey("LevelCurrent"))
        {
            playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");          
        }
        if (PlayerPrefs.HasKey("LevelEnded"))
        {
            playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");        
        }
       if (PlayerPrefs.HasKey("Score"))
        {
            playerInfo.Score = PlayerPrefs.GetInt("Score");
        }
        playerInfo.diff = PlayerPrefs.GetInt("Diff",0);
        playerInfo.Score = 5000-2500* Instance.playerInfo.diff;

    }
 
    private void SavePlayerData()
    {       
        PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
        // LevelEnded is saved under a key suffixed with the difficulty, matching the key Win
        // writes.
        PlayerPrefs.SetInt("LevelEnded" + playerInfo.diff, playerInfo.LevelEnded);
        PlayerPrefs.SetInt("Score", playerInfo.Score);
        PlayerPrefs.Save();
    }

	[System.Serializable]
    public struct PlayerData {
        public int LevelCurrent;
        public int LevelEnded;
        public int LevelMax;
        public int Score;
        public int diff;
        public int Star;
    }

	/// <summary>
	/// Reads stars from "lvl" plus the bridge number, with no difficulty suffix, and returns 0 when
	/// the key is missing.
	/// </summary>
	private int GetLevelStar()
	{
		//  Get star for this level
		int starsCount = 0;
		
		string key = "lvl" + CurrentBridge.ToString();
		if(PlayerPrefs.HasKey(key)) {
			starsCount = PlayerPrefs.GetInt(key);
		}
		return starsCount;
	}
	
	/// <summary>
	/// Only raises the stored star count; a lower value never overwrites a higher one.
	/// </summary>
	private void SetLevelStar(int stars)
	{
		int saved = 0;
		string key = "lvl" + CurrentBridge.ToString();
		if(PlayerPrefs.HasKey(key)) {
			saved = PlayerPrefs.GetInt(key);
			if(saved < stars)
			{
				PlayerPrefs.SetInt(key, stars);
				Debug.Log("saved stars: ");
				Debug.Log(stars);
			}
		} else {
			PlayerPrefs.SetInt(key, stars);
			Debug.Log("saved stars: ");
			Debug.Log(stars);
		}
	}
}
