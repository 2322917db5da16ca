using UnityEngine;

public class gPoint : MonoBehaviour {

	public bool on = false;
	public int id = 0;//id точки
	public Vector3 _pv = Vector3.zero;
	// Use this for initialization
	void Start () {
		// Caches the position of the object named "p"+id, e.g. id 3 looks for "p3".
		if (GameObject.Find ("p" + id.ToString()) != null) {
			_pv = GameObject.Find ("p" + id.ToString()).transform.position;//объект следующей точки
		}
	}

	void OnTriggerEnter(Collider coll){//при наезде на точку определяем след точку
		if (coll.tag == "Player") {
			if (GameObject.Find ("p" + id.ToString()) != null) {
				on = true;
				Debug.Log ("направление на точку ");
				Debug.Log (id);
				GameObject obj = GameObject.Find ("car1");
				// car1 advances only when its botPoint is id-1, so points must be taken in order.
				// Hitting a later point first leaves its target unchanged.
				if (obj != null && obj.GetComponent<CarController> ().botPoint == id - 1)//точка соответствует текущей проезжающей точке	
				{
					obj.GetComponent<CarController> ().botPoint = id;
					obj.GetComponent<CarController> ().botPT = _pv;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
