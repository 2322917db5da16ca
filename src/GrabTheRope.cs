/*
 * On contact with a collider tagged Rope, snaps Grabobj onto GrabPlace. While Grab is false it
 * also spawns a floating -200, deducts 200 score and sets Grab, which LevelGenerator.FinishMission
 * also sets.
 */
using UnityEngine;

public class GrabTheRope : MonoBehaviour {

	public GameObject Grabobj;
	public GameObject GrabPlace;
	public GameObject Gruz;
	public GameObject ScoreTextMesh;
	public bool Grab;

	void OnTriggerEnter(Collider other){
		if(other.tag == "Rope"){
			Grabobj.transform.parent = GrabPlace.transform;
			Grabobj.transform.localPosition = Vector3.zero;
			if(!Grab){				
				GameObject g;
				g = Instantiate (ScoreTextMesh, Grabobj.gameObject.transform.position, Grabobj.gameObject.transform.rotation) as GameObject;
				g.GetComponent<TextMesh>().text = "-" + 200;
				GameManager.Instance.playerInfo.Score -= 200;
				Grab = true;
			}
		}
	}
}
