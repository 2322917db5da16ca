/*
 * Drives a reward button: ShowRewardedVideo, ignored while loading, shows the loading text and
 * spawns the rewardedVideo prefab with this button and rewardType, and that GBNHZshowReward calls
 * EndLoading to restore the earn text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GBNHZbtnReward : MonoBehaviour {

	public GameObject rewardedVideo;
	public Text text;

	public bool loading = false;
	public int rewardType = 0;

	public string TextErn = "Earn 500 gold";
	public string TextLoading = "Loading...";	

	public void EndLoading(){
		loading = false;
		text.text = TextErn;
	}
	public void ShowRewardedVideo(){
		if(!loading){
			loading = true;
			text.text = TextLoading;
			GameObject g = Instantiate(rewardedVideo) as GameObject;
			g.GetComponent<GBNHZshowReward >().btn = this.gameObject;		
			g.GetComponent<GBNHZshowReward >().rewardType = rewardType;
		}
	}

	// Use this for initialization
	public void Start () {
	
	}
}
