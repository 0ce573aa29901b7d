/*
 * Counterpart to the sound-off button that can be pressed only while muted. Pressing it clears the
 * muted flag, saves it and restores the listener volume to the master volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnButton : MonoBehaviour {

    private Button myButton;


 
	// Use this for initialization
	void Start () 
	{
        myButton = GetComponent<Button>();
	}

	// Update is called once per frame
	void Update () 
	{
        if (!GameController.instance.muted)
        {
            myButton.interactable = false;
        }
        else
        {
            myButton.interactable = true;
        }
	}
	
	public void SoundOn()
	{
		GameController.instance.muted = false;
		PlayerPrefs.SetInt("muted",0);		
		AudioListener.volume = GameController.instance.masterVolume;
	}
}
