/*
 * Unmute control paired with a mute button. At start, it hides itself and applies the master
 * volume when the game is not muted. Pressing it restores that volume, swaps back to the mute
 * button and saves the unmuted flag.
 */
using UnityEngine;

public class UnMuteButton : MonoBehaviour {

	public GameObject muteBtn;

    // Use this for initialization
    void Start () 
	{
	    if(GameController.instance.muted == false)
		{
            this.gameObject.SetActive(false);
			AudioListener.volume = GameController.instance.masterVolume;
			Debug.Log("unmuted");
		}
	}
	
	public void UnMute()
	{
		AudioListener.volume = GameController.instance.masterVolume;
		muteBtn.SetActive(true);
		this.gameObject.SetActive(false);
		GameController.instance.muted = false;
		PlayerPrefs.SetInt("muted",0);
		
	}
}
