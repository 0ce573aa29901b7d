/*
 * Shows the New Game Plus toggle on the solar map only while awardSevenOwned is set, and keeps its
 * checkmark matched to the current mode each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapNewGameModeButton : MonoBehaviour {
    public Button toggleButton;
    public Toggle toggleCheck;

    private SolarMapManager mapManager;

    // Use this for initialization
    void Start () {
        mapManager = GetComponentInParent<SolarMapManager>();
    }
	
	// Update is called once per frame
	void Update () {
	    if (StatsTracker.instance.awardSevenOwned)
        {
            toggleButton.gameObject.SetActive(true);
               
        }

        else
        {
            toggleButton.gameObject.SetActive(false);
      
        }
        if (GameController.instance.newGamePlus)
        {
            toggleCheck.isOn = true;
        }
        else
        {
            toggleCheck.isOn = false;
        }

	}

    public void TogglePlus()
    {
        // Reactivating every level button undoes any hiding done under the old mode. Those buttons
        // then hide again in their own Update, against the new mode's level range.
        foreach (LevelSelectButtons button in mapManager.myButtons)
        {
            button.gameObject.SetActive(true);
        }
        if (GameController.instance.newGamePlus)
        {
            GameController.instance.newGamePlus = false;
            toggleCheck.isOn = false;
        }

        else
        {
            GameController.instance.newGamePlus = true;
            toggleCheck.isOn = true;
        }

    }
}
