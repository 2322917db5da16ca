/*
 * Each frame shows btn1 and btn2 while any object in menu is active and hides them otherwise,
 * calling SetActive only when the state differs.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {

	public GameObject [] menu;
	bool anyMenuOpen;
	public GameObject btn1, btn2;
	int i;

	void Update () {

		anyMenuOpen = false;

		foreach(GameObject g in menu)
		{if(g.activeSelf)
			anyMenuOpen = true;
				}
		

		if (anyMenuOpen) {
						if (!btn1.activeSelf) {
								btn1.SetActive (true);
						}
			
						if (!btn2.activeSelf) {
								btn2.SetActive (true);
						}
				} else {
						if (btn1.activeSelf) {
								btn1.SetActive (false);
						}

						if (btn2.activeSelf) {
								btn2.SetActive (false);
						}

				}
	
}
}
