/*
 * Hides itself and silences audio at start when the game is already muted. Pressing it silences
 * audio, swaps to the unmute button and saves the muted flag.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour {

	public GameObject unmuteBtn;

	// Use this for initialization
	void Start () 
	{
		if(GameController.instance.muted)
		{
			this.gameObject.SetActive(false);
			AudioListener.volume = 0;
			Debug.Log("muted");
		}
	}

	
	public void Mute()
	{
		AudioListener.volume = 0;
		this.gameObject.SetActive(false);
		unmuteBtn.SetActive(true);
		GameController.instance.muted = true;
		PlayerPrefs.SetInt("muted",1);
		
	}
}
