/*
 * Drives the menu scene: it shows one of four panels, lays out location and level buttons in
 * centered rows, and marks each level button as locked, next or completed with stars from
 * PlayerPrefs. Progress is stored per location index under keys such as "LevelEnded" plus the
 * index, and a level loads the scene "game" only once the previous one in that location is
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
	/// <summary>
	/// Panel ids accepted by SelectMenu.
	/// </summary>
	public const int mainMenuSelector = 0;
	public const int countrySelector = 1;
	public const int locationsSelector = 2;
	public const int levelsSelector = 3;


	public RectTransform MainMenu;
	public RectTransform CountryMenu;
	public RectTransform LocationsMenu;
	public RectTransform LevelMenu;

	/// <summary>
	/// Layout grid: up to 5 buttons per row, offset 60 across and -60 down, with 120 and 160
	/// between neighbours.
	/// </summary>
	private int maxColumns = 5;
	private float buttonsX = 60f;
	private float buttonsY = -60f;
	private float buttonsDistanceX = 120f;
	private float buttonsDistanceY = 160f;
	
	public Sprite blocked;
	public Sprite unlocked;
	public Sprite[] star;
	public GameObject[] lvlButtons;
	public GameObject[] locationButtons;


	public GameObject textLoading;
	public PlayerData playerInfo;

	void Start () 
	{
		playerInfo.LevelsCurrent = new int[locationButtons.Length];
		playerInfo.LevelsEnded = new int[locationButtons.Length];
		playerInfo.LocationsCount = locationButtons.Length;

		// First run only: seeds every location as having no finished level (-1) and stores its
		// level count; LevelsCount must already hold one entry per location button.
		if(!PlayerPrefs.HasKey("LocationsCount"))
		{
			PlayerPrefs.SetInt("LocationsCount",playerInfo.LocationsCount);
			for (int i=0; i<playerInfo.LocationsCount; i++)
			{
				PlayerPrefs.SetInt("LevelEnded"+i,-1);
				PlayerPrefs.SetInt("LevelCount"+i,playerInfo.LevelsCount[i]);
			}
			PlayerPrefs.Save();
		}
		// The arrays built above are replaced by the data just read from PlayerPrefs.
		playerInfo = LoadPlayerData();


        // A "levels" flag of 1 opens the level list and clears the flag; with the key absent no
        // panel is chosen here.
        if (PlayerPrefs.HasKey("levels"))
        {
            if (PlayerPrefs.GetInt("levels", 0) == 1)
            {
                SelectMenu(levelsSelector);
        
                UpdateStars(lvlButtons.Length);
                PlayerPrefs.SetInt("levels",0);
            }
            else
            {
                SelectMenu(mainMenuSelector);
            }
        }
	}
	
	/// <summary>
	/// Exactly one panel is active for a known id; any other value hides all four.
	/// </summary>
	private void SelectMenu(int i)
	{
		CountryMenu.gameObject.SetActive(i == countrySelector);
		LevelMenu.gameObject.SetActive(i == levelsSelector);
		LocationsMenu.gameObject.SetActive(i == locationsSelector);
		MainMenu.gameObject.SetActive(i == mainMenuSelector);
	}

	#region Save-Load
	/// <summary>
	/// Without a stored LocationsCount the count is 0 and every array is empty. A missing
	/// LevelEnded reads as 0, unlike the -1 Start seeds.
	/// </summary>
	public static PlayerData LoadPlayerData()
	{
		PlayerData playerDataTemp = new PlayerData();
		
		if(PlayerPrefs.HasKey("LocationsCount"))
		{
			playerDataTemp.LocationsCount = PlayerPrefs.GetInt("LocationsCount");        
		}
		
		playerDataTemp.LevelsCurrent = new int[playerDataTemp.LocationsCount];
		playerDataTemp.LevelsEnded   = new int[playerDataTemp.LocationsCount];
		playerDataTemp.LevelsCount   = new int[playerDataTemp.LocationsCount];
		
		for (int i=0; i<playerDataTemp.LocationsCount; i++)
		{
			if(PlayerPrefs.HasKey("LevelCurrent"+i))
			{
				playerDataTemp.LevelsCurrent[i] = PlayerPrefs.GetInt("LevelCurrent"+i);        
			}
			if(PlayerPrefs.HasKey("LevelEnded"+i))
			{
				playerDataTemp.LevelsEnded[i] = PlayerPrefs.GetInt("LevelEnded"+i);        
			}
			else 
			{
				playerDataTemp.LevelsEnded[i] = 0;        
			}
			if(PlayerPrefs.HasKey("LevelCount"+i))
			{
				playerDataTemp.LevelsCount[i] = PlayerPrefs.GetInt("LevelCount"+i);        
			}
		}

		if(PlayerPrefs.HasKey("Score"))
		{
			playerDataTemp.Score = PlayerPrefs.GetInt("Score");
		}

		if(PlayerPrefs.HasKey("Location"))
		{
			playerDataTemp.Location = PlayerPrefs.GetInt("Location");
		}
		
		return playerDataTemp;
	}
	

	
	/// <summary>
	/// Country 0 shows five location buttons, any other three; the fourth and fifth buttons are
	/// hidden first and shown again only for five. With three, the x positions are -120, 0 and 120,
	/// so at least five buttons must exist.
	/// </summary>
	private void ArrangeLocations()
	{

        int n;
		if(playerInfo.Country == 0)
		{
            n = maxColumns;
		}
		else
		{
            n = maxColumns - 2;
		}
        locationButtons[maxColumns - 2].SetActive(false);
        locationButtons[maxColumns - 1].SetActive(false);


        for (int i = 0; i < n; i++)
		{
            locationButtons[i].SetActive(true);
            RectTransform rt = locationButtons[i].GetComponent<RectTransform>();
            if (rt != null)
            {
                float cellX = buttonsX + buttonsDistanceX * ((2*i - n) / 2.0f);
                rt.anchoredPosition = new Vector2(cellX, 0);
            }
        }
    }
	
	/// <summary>
	/// Lays out the current location's level buttons row by row, each row centered on its own
	/// length. For 12 levels there are 3 rows of 5, 5 and 2; a full row spans x -240 to 240 and
	/// rows sit at y 180, 20 and -140.
	/// </summary>
	private void ArrangeLevels()
	{
        int n = playerInfo.LevelsCount[playerInfo.Location];
        // Integer division rounds the row count up, e.g. 10 levels give 2 rows and 11 give 3.
        int maxRows = (n - 1) / maxColumns + 1;

        int[] rowLengths = new int[maxRows];
        for (int j = 0; j < maxRows; j++)
        {
            if (j != maxRows - 1)
            {
                rowLengths[j] = maxColumns;
            }
            else
            {
                rowLengths[j] = n - (maxColumns * j);
            }
        }

        for (int i = 0; i < n; i++)
        {
            int row = i / maxColumns;
            int column = i % maxColumns;
            RectTransform rt = lvlButtons[i].GetComponent<RectTransform>();
            if (rt != null)
            {
                float cellX = buttonsX+buttonsDistanceX*(column - rowLengths[row]/2.0f);
                float cellY = buttonsY - buttonsDistanceY * (row - maxRows / 2.0f);
                rt.anchoredPosition = new Vector2(cellX, cellY);
            }
        }
	}
	
	public void SelectLocation(int locNum)
	{
		playerInfo.Location = locNum;
		SelectMenu(levelsSelector);	
		UpdateStars(lvlButtons.Length);
	}
	
	public void SelectCountry(int CountryNum)
	{
		playerInfo.Country = CountryNum;
		ArrangeLocations();
		SelectMenu(locationsSelector);
	}

	/// <summary>
	/// Every array must hold at least LocationsCount entries.
	/// </summary>
	public static void SavePlayerData(PlayerData playerInfo)
	{
		for (int i = 0; i < playerInfo.LocationsCount; i++)
		{
			PlayerPrefs.SetInt("LevelCurrent" + i, playerInfo.LevelsCurrent[i]);
			PlayerPrefs.SetInt("LevelEnded" + i, playerInfo.LevelsEnded[i]);
			PlayerPrefs.SetInt("LevelCount" + i, playerInfo.LevelsCount[i]);
		}
		
		PlayerPrefs.SetInt("Score", playerInfo.Score);
		PlayerPrefs.SetInt("Location", playerInfo.Location);	

		PlayerPrefs.SetInt("LocationsCount", playerInfo.LocationsCount);	

		PlayerPrefs.Save();
	}
	
	#endregion	
	
	#region LevelsManager
	/// <summary>
	/// A level is playable up to one past the last finished level, so with LevelsEnded 2 levels 0
	/// to 3 load. The choice is saved before the scene load so the game scene can read it.
	/// </summary>
	public void LoadLevel(int levelID)
	{
		int locationID = playerInfo.Location;
        if (levelID <= playerInfo.LevelsEnded[locationID] + 1 && levelID <= playerInfo.LevelsCount[locationID])
		{
			playerInfo.LevelsCurrent[locationID] = levelID;
			SavePlayerData(playerInfo);
			textLoading.SetActive(true);
		
			Debug.Log("Loading level " + levelID + " in location " + locationID);
			
			Application.LoadLevel("game");
		}
	}

	/// <summary>
	/// Re-lays the grid, hides buttons past the location's level count and needs at least five star
	/// sprites. Levels up to LevelsEnded are completed, the next one is open with star[0] and later
	/// ones show star[4] on the blocked sprite with their text hidden; LevelsEnded 1 marks 0 and 1
	/// done, 2 next and 3 on locked.
	/// </summary>
	private void UpdateStars(int n)
	{
		ArrangeLevels();
		int locationID = playerInfo.Location;
		for (int i=0; i<n; i++)
		{
			if (i >= playerInfo.LevelsCount[locationID])
			{
				lvlButtons[i].SetActive(false);
			}
			else
			{
                lvlButtons[i].SetActive(true);
                if (i > playerInfo.LevelsEnded[locationID] + 1)
				{
                    lvlButtons[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[4];
                    lvlButtons[i].transform.FindChild("Text").gameObject.SetActive(false);
                    lvlButtons[i].GetComponent<Image>().sprite = blocked;

				}
				else
					if (i==playerInfo.LevelsEnded[locationID] + 1)
				{
                    lvlButtons[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[0];
                    lvlButtons[i].transform.FindChild("Text").gameObject.SetActive(true);
                    lvlButtons[i].GetComponent<Image>().sprite = unlocked;
				}
				else
				{
					int stars = 0;
					// Stars are keyed per location and level, e.g. location 2, level 3 uses
					// "lvl2_3"; a stored value outside 0 to 3 keeps the previous sprite.
					string key = "lvl"+locationID+"_"+i.ToString();
					if(PlayerPrefs.HasKey(key)) {
						stars = PlayerPrefs.GetInt(key);
					}	
					if(stars >= 0 && stars < 4)
					{
                         lvlButtons[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[stars];
                       }
                        lvlButtons[i].transform.FindChild("Text").gameObject.SetActive(true);
                        lvlButtons[i].GetComponent<Image>().sprite = unlocked;
				}
			}
		}
	}
	
	#endregion
}
