using UnityEngine;

public class Zemla : MonoBehaviour {

	private bool on = false;

	void OnTriggerEnter(Collider coll){
		// Gives 1 point once and shows the mesh when the player enters with motor above 0.
		if (coll.tag == "Player" && on==false && GameObject.Find("Camera").GetComponent<gGame>().player.GetComponent<CarController>().motor>0)
        {
       		GameObject.Find("Camera").GetComponent<gGame>().AddScore(1);
        	GetComponent<MeshRenderer>().enabled = true;
        	on = true;
        }
        
		
	}
}
