/*
 * Sound-off button that is made non-interactable each frame while the game is muted. Pressing it
 * sets the muted flag, saves it and drops the listener volume to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOffButton : MonoBehaviour {

    private Button myButton;


	// Use this for initialization
	void Start () 
	{
        myButton = GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update () {

        if (GameController.instance.muted)
        {
            myButton.interactable = false;
        }
        else
        {
            myButton.interactable = true;
        }
	}

	
	public void SoundOff()
	{
		GameController.instance.muted = true;
		PlayerPrefs.SetInt("muted",1);		
		AudioListener.volume = 0;
	}
}
