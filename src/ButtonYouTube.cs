/*
 * Opens a fixed channel page in the browser through Application.OpenURL when invoked.
 */
using UnityEngine;


public class ButtonYouTube : MonoBehaviour
{

	public void OpenUrlYouTube()
	{
	Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?sub_confirmation=1");
	}
}
