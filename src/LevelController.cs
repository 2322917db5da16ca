/*
 * Sets up the scene for the saved level. Awake loads the player data, and InitLevel places the
 * excavator and drop places at the current level's spot, shows the bridges of earlier levels and
 * the level's tutorial, and passes the start position to GoodsController. Level1 to Level10 each
 * activate that level's object list and choose calm or stormy conditions. Only Level7 and Level8
 * enable ship sway and the storm skybox, and Level9 also sets Main.minHookY to 2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one location's per-level data; all four arrays are indexed by level number within that
/// location.
/// </summary>
[Serializable]
public class LevelPack
{
	public Transform[] excavatorPlaces;
	public GameObject[] bridges;
	public GameObject[] tutorials;
	public int[] startPositions;
}

public class LevelController : MonoBehaviour 
{
	public Transform excavator;
	public Transform dropplaces;
	
	public LevelPack[] locations;
	
	public GameObject[] level1;
	public GameObject[] level2;
	public GameObject[] level3;
	public GameObject[] level4;
	public GameObject[] level5;
	public GameObject[] level6;
	public GameObject[] level7;
	public GameObject[] level8;
	public GameObject[] level9;
	public GameObject[] level10;
	
	public Text mission_goal;
	
	public int level1_goal;
	public int level2_goal;
	public int level3_goal;
	public int level4_goal;
	public int level5_goal;
	public int level6_goal;
	public int level7_goal;
	public int level8_goal;
	public int level9_goal;
	public int level10_goal;
	
	public SwayShip swayShip;
	public Material skyCalm;
	public Material skyStorm;

	public void Level1()
	{
		foreach(GameObject ob in level1)
		{
			ob.active = true;
		}
		
		// The null checks let a scene leave out the ship sway or either skybox.
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}

		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}
	}
	
	public void Level2()
	{
		foreach(GameObject ob in level2)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}
		
		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}
	}
	
	public void Level3()
	{
		foreach(GameObject ob in level3)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}
		
		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}
	}
	
	public void Level4()
	{
		foreach(GameObject ob in level4)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}
		
		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}
	}
	
	public void Level5()
	{
		foreach(GameObject ob in level5)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}
		
		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}
	}
	
	public void Level6()
	{
		foreach(GameObject ob in level6)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}
		
		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}
	}
	
	public void Level7()
	{
		foreach(GameObject ob in level7)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = true;
		}
		
		if(skyStorm != null)
		{
			RenderSettings.skybox = skyStorm;
		}
	}
	
	public void Level8()
	{
		foreach(GameObject ob in level8)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = true;
		}
		
		if(skyStorm != null)
		{
			RenderSettings.skybox = skyStorm;
		}
	}
	
	public void Level9()
	{
		foreach(GameObject ob in level9)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}
		
		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}

		// Only Level9 changes minHookY; the other levels leave it as it is.
		Main main = FindObjectOfType<Main>();
		if(main != null)
		{
			main.minHookY = 2f;
		}
	}
	
	public void Level10()
	{
		foreach(GameObject ob in level10)
		{
			ob.active = true;
		}
		
		if(swayShip != null)
		{
			swayShip.enabled = false;
		}
		
		if(skyCalm != null)
		{
			RenderSettings.skybox = skyCalm;
		}
	}

	void Awake()
	{
		PlayerData playerData = MenuManager.LoadPlayerData();
		InitLevel(playerData);
	}
	
	public void InitLevel(PlayerData playerData)
	{
		// The current location selects which entry of LevelsCurrent is the level. Every LevelPack
		// array must have an element at that index, or the lookup throws.
		int levelId = playerData.LevelsCurrent[playerData.Location];
		int location = playerData.Location;
		
		excavator.position = locations[location].excavatorPlaces[levelId].position;
		excavator.rotation = locations[location].excavatorPlaces[levelId].rotation;
		
		// For each earlier location, bridges 0 to LevelsCount[i]-1 are shown. For example, at
		// location 1, level 2, location 0 shows LevelsCount[0] bridges and location 1 shows
		// bridges 0 and 1.
		for(int i = 0; i<location; i++)
		{
			for(int j = 0; j<playerData.LevelsCount[i]; j++)
			{
				locations[i].bridges[j].SetActive(true);
			}
		}

		for(int i = 0; i<levelId; i++)
		{
			locations[location].bridges[i].SetActive(true);
		}
		
		// Drop places are placed on the current level's bridge, which this method does not
		// activate.
		dropplaces.position = locations[location].bridges[levelId].transform.position;
		dropplaces.rotation = locations[location].bridges[levelId].transform.rotation;
		
		// This happens in Awake so that GoodsController.Start reads it.
		GoodsController.Instance.startPosition = locations[location].startPositions[levelId];
		
		locations[location].tutorials[levelId].SetActive(true);
	}
}
