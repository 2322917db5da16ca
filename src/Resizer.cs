using UnityEngine;

public class Resizer : MonoBehaviour {

	public GameObject[]btn;
	public float w = 4, h = 3;
	Vector3[] vbtn;
	float cw, ch, ck = 1, k = 1;
	public void ResizeGUI()
	{ 
		k = w/h;
		cw = Screen.width; ch = Screen.height;
		// Screen aspect ratio, compared with the design ratio w/h.
		ck = cw/ch;
		for(int i = 0; i < btn.Length; i++)
		{
			// Scale x by actual over design aspect; e.g. 16:9 against 4:3 moves x=3 to 4.
			btn[i].transform.position = new Vector3(
				vbtn[i].x*ck/k, vbtn[i].y, vbtn[i].z);				
		}
	}
		public void Awake()
	{
		// Original positions are cached once so repeated resizes never compound.
		vbtn = new Vector3[btn.Length];
		for(int i = 0; i < btn.Length; i++)
		{
			vbtn[i] =  btn[i].transform.position;
		}
		ResizeGUI();
	}
		 
		// For testing in PC
		public void Update () {
			if (Input.GetKeyDown (KeyCode.U)) {
		ResizeGUI();
			}
		}
}
