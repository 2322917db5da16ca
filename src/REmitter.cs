/*
 * Fires a particle system at random intervals. Timer plays it and then stops it, each for minSec
 * up to maxSec-1 whole seconds. Holder runs every 1.5 seconds and starts Timer again once a cycle
 * has ended.
 */
using UnityEngine;
using System.Collections;

public class REmitter : MonoBehaviour {

	ParticleSystem pS;
	public int minSec = 1;
	public int maxSec = 12;
	bool isReady = false;
	void Start () {
		pS = GetComponent<ParticleSystem>();
		StartCoroutine(Timer());
		InvokeRepeating("Holder",0.0f,1.5f);
	}

	IEnumerator Timer () {
		isReady = false;
		pS.Play(true);
		yield return new WaitForSeconds(Random.Range(minSec, maxSec));
		pS.Stop(true);
		yield return new WaitForSeconds(Random.Range(minSec, maxSec));		
		isReady = true;		
	}
	void Holder(){
		if(isReady)
			StartCoroutine(Timer());
	}
	
}
