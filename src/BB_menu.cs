/*
 * Drives level selection for one difficulty. Start caches money from PlayerPrefs once, and Update
 * writes that cached value to MoneyText every frame. Load reads the last finished level for the
 * current diff and redraws the first five level buttons as locked, open, or finished with a star
 * sprite. LoadLevel starts any level up to one past the last finished one. SavePlayerData is a
 * static helper that writes a PlayerData record to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BB_menu : MonoBehaviour
{
    public Sprite[] Stars;
    public Sprite Locked;
    public Sprite Open;

    public GameObject[] UI_Locations;
    public GameObject[] UI_Bridges;
    public GameObject[] UI_Levels;
    public GameObject[] UI_BridgeCost;

    private int ChosenLocation;
    private int ChosenBridge;
    private int ChosenLevel;

    public int levelended;

    private int i;
    private int MaxBridges;
    private int MaxLevels;

    private int money;

    public int diff;

    public GameObject MoneyText;

    public GameObject BridgePanel;
    public GameObject LevelsPanel;
    public GameObject LoadingAdsPanel;

    public GameObject RewardPrefab;

    void Start()
    {
        money = PlayerPrefs.GetInt("money");
    }

    void Update()
    {
        MoneyText.GetComponent<Text>().text = money.ToString();
    }


    public void Load()
    {
        // The default of -1 means no level is finished, which still opens level 0. Example:
        // levelended = 2 shows stars on levels 0-2, opens level 3 and locks level 4.
        levelended = PlayerPrefs.GetInt("LevelEnded" + diff.ToString(), -1);

        UpdateStars(5);
    }

    /// <summary>
    /// LevelsCurrent, LevelsEnded and LevelsCount must each hold at least LocationsCount entries;
    /// the values are stored under the location index, e.g. "LevelEnded0".
    /// </summary>
    public static void SavePlayerData(PlayerData playerInfo)
    {
        for (int i = 0; i < playerInfo.LocationsCount; i++)
        {
            PlayerPrefs.SetInt("LevelCurrent" + i, playerInfo.LevelsCurrent[i]);
            PlayerPrefs.SetInt("LevelEnded" + i, playerInfo.LevelsEnded[i]);
            PlayerPrefs.SetInt("LevelsCount" + i, playerInfo.LevelsCount[i]);
        }

        PlayerPrefs.SetInt("Score", playerInfo.Score);

        PlayerPrefs.SetInt("Location", playerInfo.Location);

        PlayerPrefs.SetInt("LocationsCount", playerInfo.LocationsCount);

        PlayerPrefs.Save();
    }

    public void LoadLevel(int levelID)
    {
        if (levelID <= levelended + 1)
        {
            PlayerPrefs.SetInt("ChosenLevel", levelID);
            LANRIDORFlurry.Instance.pSetEventKeyVal("StartLvl_" + levelID.ToString(), "Diff" + diff);
            Application.LoadLevel(1);
        }
    }

    public void SetDiff(int i)
    {
        PlayerPrefs.SetInt("Diff", i);
        diff = i;
    }

    /// <summary>
    /// Needs at least n entries in UI_Levels and four in Stars. Star counts come from the key "lvl"
    /// + index + diff, e.g. "lvl21" for level 2 at diff 1. A missing key counts as 0, and a stored
    /// value outside 0 to 3 leaves the previous sprite in place.
    /// </summary>
    private void UpdateStars(int n)
    {
        for (int i = 0; i < n; i++)
        {
            if (i > levelended + 1)
            {
                UI_Levels[i].transform.FindChild("Image").GetComponent<Image>().enabled = false;
                UI_Levels[i].transform.FindChild("Text").gameObject.SetActive(false);
                UI_Levels[i].GetComponent<Image>().sprite = Locked;
            }
            else if (i == levelended + 1)
            {
                UI_Levels[i].transform.FindChild("Image").GetComponent<Image>().enabled = true;
                UI_Levels[i].transform.FindChild("Image").GetComponent<Image>().sprite = Stars[0];
                UI_Levels[i].transform.FindChild("Text").gameObject.SetActive(true);
                UI_Levels[i].GetComponent<Image>().sprite = Open;
            }
            else
            {
                UI_Levels[i].transform.FindChild("Image").GetComponent<Image>().enabled = true;
                int stars = 0;
                string key = "lvl" + i.ToString() + diff;
                if (PlayerPrefs.HasKey(key))
                {
                    stars = PlayerPrefs.GetInt(key);
                }

                if (stars >= 0 && stars < 4)
                {
                    UI_Levels[i].transform.FindChild("Image").GetComponent<Image>().sprite = Stars[stars];
                }
                
                UI_Levels[i].transform.FindChild("Text").gameObject.SetActive(true);
                UI_Levels[i].GetComponent<Image>().sprite = Open;
            }
        }
    }
}
