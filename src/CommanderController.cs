/*
 * Runs the commander briefing screens. Mission and new-game starts fade in the background, then
 * half a second later show the commander and the speech for that level. Upgrade starts show one of
 * the upgrade popups instead. Closing fades the background out, hides the commander and every
 * speech and popup at once, and deactivates the background half a second later. The
 * isCommanderOpened flag stops repeated open or close calls from retriggering the fade animations.
 */
using UnityEngine;
using System.Collections;

public class CommanderController : MonoBehaviour {

    public GameObject commander;
    public Animator cmdrBackground;

    public Animator currentSpeech;

    //mission/action panel commander screens
    public GameObject cmdrSpeech1;
    public GameObject cmdrSpeech2;
    public GameObject cmdrSpeech3;
    public GameObject cmdrSpeech4;
    public GameObject cmdrSpeech5;
    public GameObject cmdrSpeech6;
    public GameObject cmdrSpeech7;
    public GameObject cmdrSpeech8;
    public GameObject cmdrSpeech9;
    public GameObject cmdrSpeech10;
    public GameObject cmdrSpeech11;
    public GameObject cmdrSpeech12;
    public GameObject cmdrSpeech13;
    public GameObject cmdrSpeech14;
    public GameObject cmdrSpeech15;
    public GameObject cmdrSpeech16;
    public GameObject cmdrSpeech17;
    public GameObject cmdrSpeech18;
    public GameObject cmdrSpeech19;
    public GameObject cmdrSpeech20;
    public GameObject cmdrSpeech21;
    public GameObject cmdrSpeech22;
    public GameObject cmdrSpeech23;
    public GameObject cmdrSpeech24;
    public GameObject cmdrSpeech25;
    public GameObject cmdrSpeech26;
    public GameObject cmdrSpeech27;
    public GameObject cmdrSpeech28;
    public GameObject cmdrSpeech29;
    public GameObject cmdrSpeech30;

    //commander modal popups
    public GameObject cmdrUpgrade7;
    public GameObject cmdrUpgrade13;
    public GameObject cmdrUpgrade19;
    public GameObject upgrade25Engine;
    public GameObject upgrade25Laser;

    /// <summary>
    /// Built in Awake from the inspector fields, so speeches[i] is the speech for level i + 1;
    /// unassigned fields leave null entries, which CloseAllSpeeches skips.
    /// </summary>
    private GameObject[] speeches;
    private GameObject[] upgrades;

    /// <summary>
    /// True from the fade-in trigger until the fade-out trigger; it guards both against a second
    /// call.
    /// </summary>
    bool isCommanderOpened;
  

	void Awake () {
        speeches = new GameObject[] { cmdrSpeech1, cmdrSpeech2, cmdrSpeech3, cmdrSpeech4, cmdrSpeech5, 
        cmdrSpeech6, cmdrSpeech7, cmdrSpeech8, cmdrSpeech9, cmdrSpeech10, cmdrSpeech11, cmdrSpeech12, cmdrSpeech13, cmdrSpeech14, cmdrSpeech15, 
        cmdrSpeech16, cmdrSpeech17, cmdrSpeech18, cmdrSpeech19, cmdrSpeech20, cmdrSpeech21, cmdrSpeech22, cmdrSpeech23, cmdrSpeech24, cmdrSpeech25, 
        cmdrSpeech26, cmdrSpeech27, cmdrSpeech28, cmdrSpeech29, cmdrSpeech30};
        upgrades = new GameObject[] { cmdrUpgrade7, cmdrUpgrade13, cmdrUpgrade19, upgrade25Laser, upgrade25Engine };
	}

    public void OpenCommander()
    {
        commander.SetActive(true);
    }

    public void OpenCommanderBackground()
    {
        if (!isCommanderOpened)
        {
            cmdrBackground.gameObject.SetActive(true);
            cmdrBackground.SetTrigger("fadein");
            isCommanderOpened = true;
        }
    }
	
    public void CloseCommanderBackground()
    {
        if (isCommanderOpened)
        {
            cmdrBackground.SetTrigger("fadeout"); //restart commander Background's animation to fade out

            StartCoroutine(WaitCloseBackground());

            isCommanderOpened = false;
        }
    }

    /// <summary>
    /// The commander and all speeches vanish immediately, while the background stays active for
    /// half a second so its fade-out can play.
    /// </summary>
    IEnumerator WaitCloseBackground()
    {
        CloseCommander();
        yield return new WaitForSeconds(0.5f);
        cmdrBackground.gameObject.SetActive(false);
    }

    public void NewGameStart()
    {
        OpenCommanderBackground(); //commander background fade in
        // A new game shows speech 1, the same screen as level 1.
        StartCoroutine(WaitOpenCommander(1));
    }

    public void MissionStart(int level)
    {
        OpenCommanderBackground(); //commander background fade in
        // level is 1-based: level 5 reads speeches[4], and values outside 1 to 30 throw an index
        // exception.
        currentSpeech = speeches[level - 1].GetComponent<Animator>(); //which speech log
        
        StartCoroutine(WaitOpenCommander(level));
    }

    /// <summary>
    /// The half-second delay lets the background fade in before the commander and speech appear.
    /// </summary>
    IEnumerator WaitOpenCommander(int num)
    {
        yield return new WaitForSeconds(0.5f);
        commander.SetActive(true);
        speeches[num -1].SetActive(true);
    }

    void CloseCommander()
    {
        commander.SetActive(false);
        CloseAllSpeeches();
    }

    void CloseAllSpeeches()
    {
        foreach (GameObject speech in speeches)
        {
            if (speech)
            {
                speech.SetActive(false);
            }
        }

        foreach (GameObject upgrade in upgrades)
        {
            if (upgrade)
            {
                upgrade.SetActive(false);
            }
        }
    }

    public void UpgradeStart(int level)
    {
        // Any speech left over from the mission briefing is hidden before the popup sequence
        // starts.
        CloseAllSpeeches();
        StartCoroutine(WaitOpenUpgradeStart(level));
    }

    IEnumerator WaitOpenUpgradeStart(int level)
    {
        OpenCommanderBackground(); //background fade in

        // OpenCommanderBackground has just set the flag, so this waits half a second whether or
        // not the background was already open.
        if (isCommanderOpened)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }

        // CloseCommander hides the commander and every popup, so only the one chosen below stays
        // visible.
        CloseCommander();
        // Only levels 7, 13, 19 and 25 have popups; any other level ends with everything hidden.
        if (level == 7)
        {
            cmdrUpgrade7.SetActive(true);
        }
        if (level == 13)
        {
            cmdrUpgrade13.SetActive(true);
        }
        if (level == 19)
        {
            cmdrUpgrade19.SetActive(true);
        }
        // Level 25 follows up the choice stored at level 7: a stored type of laser shows the laser
        // popup, and any other value shows the engine popup.
        if (level == 25)
        {
            if (GameController.instance.upgrade7type == "laser")
            {
                upgrade25Laser.SetActive(true);
                upgrade25Engine.SetActive(false);
            }
            else
            {
                upgrade25Laser.SetActive(false);
                upgrade25Engine.SetActive(true);
            }
        }
    }
}
