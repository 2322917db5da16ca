/*
 * Coordinates loading progress; the Instance getter finds an existing controller in the scene or
 * creates one. At Start it marks drop places before startPosition as loaded, activates the one at
 * startPosition and deactivates the rest. Drop places report each container through AddGoods and
 * call SwitchMarkers once loaded, which opens the first unloaded place or calls Main.Win once.
 * LevelController sets startPosition during Awake, so the value is in place before this Start
 * reads it.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GoodsController : MonoBehaviour
{
    private static GoodsController _instance;

    public Main main;

    public List<Container> goods;

    public int currentGoods
    {
        get
        {
            return goods.Count;
        }
    }

    public int goodsToWin;
    public bool isWin;

    public List <DropPlace> dropPlaces;
    public Transform blocksPlace;
    public int startPosition;

    public static GoodsController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GoodsController>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("GoodsController");
                    _instance = go.AddComponent<GoodsController>();
                }
            }

            return _instance;
        }
    }

    void Start()
    {
        goods = new List<Container>();

        if (main == null)
        {
            main = FindObjectOfType<Main>();
        }

        if (dropPlaces.Count > 0)
        {
            for (int i = 0; i < dropPlaces.Count; i++)
            {
                DropPlace dp = dropPlaces[i];

                // For example, startPosition 2 with four places: places 0 and 1 are loaded and
                // hidden, place 2 is shown, and place 3 stays hidden until SwitchMarkers opens it.
                if (i < startPosition)
                {
                    dp.isLoaded = true;
                }

                if (i == startPosition)
                {
                    EnableDropPlace(dp, true);
                }
                else
                {
                    EnableDropPlace(dp, false);
                }
            }
        }
    }

    public void EnableDropPlace(DropPlace dp, bool on)
    {
        dp.gameObject.SetActive(on);
        // Activating a place also spawns its prefab at blocksPlace.
        if (on && dp.prefab != null)
        {
            Instantiate(dp.prefab, blocksPlace.position, blocksPlace.rotation);
        }
    }

    public void EnableDropPlace(int i, bool on)
    {
        EnableDropPlace(dropPlaces[i], on);
    }

    public void AddGoods(DropPlace dropPlace, Container container)
    {
        goods.Add(container);
    }

    public void RemGoods(DropPlace dropPlace, Container container)
    {
        goods.Remove(container);
        SwitchMarkers(dropPlace);
    }

    public void SwitchMarkers(DropPlace dropPlace)
    {
		if(dropPlaces.Count()>0)
		{
			if(dropPlace.isLoaded)
			{
	            // FirstOrDefault searches in list order, so places open in the order they appear
	            // in dropPlaces.
	            DropPlace dp = dropPlaces.FirstOrDefault(d => !d.isLoaded);
	            if (dp != null)
	            {
	                EnableDropPlace(dp, true);
	            }
	            else
	            {
	                if (!isWin)
	                {
	                    isWin = true;
	                    main.Win();
	                }
	            }
			}
		}


        // Win also fires once the total container count reaches goodsToWin; isWin keeps Win from
        // being called a second time.
        if (goods.Count >= goodsToWin && !isWin)
        {
            isWin = true;
            main.Win();
        }
    }
}
