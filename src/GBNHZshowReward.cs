/*
 * Spawned once per rewarded-ad request, it fetches an incentivized ad on Awake and polls for it in
 * Update. When the ad is shown or the wait runs out, it calls EndLoading on the button and
 * destroys itself. The listener set in Start pauses and mutes audio during the ad and grants the
 * reward when the ad closes.
 */
using UnityEngine;
using Heyzap;

public class GBNHZshowReward : MonoBehaviour {
	public GameObject btn;
	public int rewardType = 0;
	bool isPause = false;
	float t = 0.0f;
	bool showOnEnable = true;
	float loadtime = 3.5f;
	float updatetime = 10000.0f;

	void Awake () {
		loadtime = 3.5f;
		updatetime = 10000.0f;
		ShowReward ();
	}

	// Use this for initialization
	void Start () {		
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if(adState.Equals("show")){
				PauseOn();
			}
			if(adState.Equals("hide")){
				PauseOff();
				// Every closed rewarded ad adds 200 score; rewardType 1 then overwrites the score
				// with 300 and swaps the ads screen back for the game screen.
				GameManager.Instance.playerInfo.Score += 200;
				if(rewardType == 1){
					Time.timeScale = 1.0f;					
					GameManager.Instance.playerInfo.Score = 300;					
					GameManager.Instance.screenGame.SetActive(true);
					GameManager.Instance.screenAds.SetActive(false);
					ScoreText.Instance.los = false;
					TransportObj.Instance.Rew();
				}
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
		HZIncentivizedAd.SetDisplayListener (listener);


	}
	void PauseOn(){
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
	public void ShowReward(){
		t = loadtime;
		HZIncentivizedAd.Fetch();
	}
	// Update is called once per frame
	void Update () {
		t -= Time.unscaledDeltaTime;
		// Awake sets t to 3.5, so availability is polled only from 1.5 to 3.5 seconds in; once t
		// passes 0 the attempt is dropped and the button is reset.
		if(t < 2.0f){
			if(t < 0){
				btn.GetComponent<GBNHZbtnReward>().EndLoading();
				Destroy(gameObject);
			}
			if (HZIncentivizedAd.IsAvailable()) {
				t = updatetime;
				HZIncentivizedAd.Show ();	
				btn.GetComponent<GBNHZbtnReward >().EndLoading();
				Destroy(gameObject);
			}
		}
	}
}
