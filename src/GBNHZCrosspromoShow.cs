using UnityEngine;
using Heyzap;

public class GBNHZCrosspromoShow : MonoBehaviour {
	public float loadTimer = 1f;
	// Use this for initialization
	void Start(){			
	}
	// Update is called once per frame
	void Update () {
		// Unscaled time keeps the countdown running while Time.timeScale is 0.
		loadTimer -= Time.unscaledDeltaTime;
		if(loadTimer < 0){
			// Shows once after loadTimer, prefetches the next ad, then removes itself.
			HZInterstitialAd.ShowWithOptions (new HZShowOptions {Tag = "crosspromo"});
			HZInterstitialAd.Fetch ("crosspromo");
			Destroy(gameObject);
		}
	}	
}
