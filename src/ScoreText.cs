/*
 * Shows GameManager's score every physics step. The first time the score drops below zero, it sets
 * timeScale to 0 and shows the ads screen; los keeps that from happening again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
	private static ScoreText _instance;
    public Text score;
	public bool los;
  
	public static ScoreText Instance
  	{
		get
	  	{
			// The first access searches the scene; later accesses reuse the cached reference.
			if (_instance == null)
		  	{
				_instance = FindObjectOfType<ScoreText>();
		  	}
			return _instance;
	  	}	
  	}

	void Start ()
	{
    }

	void FixedUpdate()
	{
		score.text = GameManager.Instance.playerInfo.Score.ToString();
		if(GameManager.Instance.playerInfo.Score < 0 && !los){
			Time.timeScale = 0;
			GameManager.Instance.screenAds.SetActive(true);
			los = true;
		}
	 }	
}
