/*
 * After 0.12 s, turns on each cable whose required PlayerPrefs key holds 3 and whose matching
 * bridge part is active; cables are never turned off here.
 */
using UnityEngine;

public class BB_CabelsEnabler : MonoBehaviour
{
	public GameObject[] Cabels;
	public string[] BridgePartsReqsForCabels;
	public GameObject[] BridgePartsGO;

	void Start ()
	{
		Invoke ("CheckCabels", 0.12f);
	}

	void CheckCabels ()
	{
		for (int i = 0; i < BridgePartsReqsForCabels.Length; i++) {
			if (PlayerPrefs.GetInt (BridgePartsReqsForCabels [i], 0) == 3 && BridgePartsGO[i].activeSelf)
				Cabels [i].SetActive (true);
		}
	}

	void Update ()
	{
	}
}
