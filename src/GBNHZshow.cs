/*
 * Schedules Heyzap interstitials with a countdown t in unscaled seconds. OnEnable or Show sets a
 * short delay, and Update shows an ad once one is available and then waits updatetime before
 * trying again. The display listener pauses time and mutes audio while an ad is on screen, and
 * fetches a new ad after it closes.
 */
using UnityEngine;
using Heyzap;

public class GBNHZshow : MonoBehaviour {
	public float t = 0.0f;
	bool isPause = false;
	public bool showOnEnable = true;

	public float loadtime = 1.0f;
	public float updatetime = 120.0f;
	// Use this for initialization
	void Awake () {
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if(adState.Equals("show")){
				PauseOn();
			}
			if(adState.Equals("hide")){
				PauseOff();
				HZInterstitialAd.Fetch ();
			}
			if(adState.Equals("click")){
				
			}
			if(adState.Equals("failed")){
				
			}
			if(adState.Equals("available")){
				
			}
			if(adState.Equals("fetch_failed")){
				
			}
			if(adState.Equals("audio_starting")){
				
			}
			if(adState.Equals("audio_finished")){
				
			}
		};
		HZInterstitialAd.SetDisplayListener (listener);
	}
	void OnEnable () {	
		t = updatetime;
		if(showOnEnable)
			Show ();
		
		HZInterstitialAd.Fetch ();
	}	
	void PauseOn(){
		// Remembers a pause already in force, so PauseOff puts timeScale back to 0 instead of
		// resuming the game.
		if(Time.timeScale == 0.0f){
			isPause = true;
		}
		Time.timeScale = 0.0f;
		AudioListener.volume = 0.0f;
	}
	void PauseOff(){
		Time.timeScale = 1.0f;
		if(isPause){
			Time.timeScale = 0.0f;
			isPause = false;
		}
		AudioListener.volume = 1.0f;		
	}
	public void Show(){
		Debug.Log ("Show ADS");
		t = loadtime;
	}
	public void ShowNow(){	
		Debug.Log ("Show ADS");
		
		if (HZInterstitialAd.IsAvailable()) {
			t = updatetime;
			HZInterstitialAd.Show ();			
		}
	}
	// Update is called once per frame
	void Update () {
		t -= Time.unscaledDeltaTime;
		if(t < 0){
			if (HZInterstitialAd.IsAvailable()) {
				t = updatetime;
				HZInterstitialAd.Show ();			
			}
			// If no ad arrives, then with loadtime 1 it keeps trying every frame until t drops
			// below -1.2, then waits the full updatetime.
			if(t < -loadtime*1.2f){
				t = updatetime;
			}
		}
	}
	
}
