/*
 * Sector map showing one sector's six attack waves for a mission. OpenMission hides every wave,
 * shows earlier waves again as disabled markers, starts the commander briefing and focuses the
 * current wave's button. Update then waits for the speech animator to finish, or cancels it on
 * Escape, and extends the current wave's info tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SectorMapManager : MonoBehaviour {

	public CommanderController commander;

	public Button wave1Button;
	public Button wave2Button;
	public Button wave3Button;
	public Button wave4Button;
	public Button wave5Button;
	public Button wave6Button;

	public MapIndicatorTag wave1Info;
	public MapIndicatorTag wave2Info;
	public MapIndicatorTag wave3Info;
	public MapIndicatorTag wave4Info;
	public MapIndicatorTag wave5Info;
	public MapIndicatorTag wave6Info;

	private UIZoomOpener zoomOpener;

	private MapIndicatorTag[] mapTags;
	private Button[] mapButtons;

	private bool waitingOnSpeech;

	private int atkWave;

	void Awake() {
		zoomOpener = GetComponent<UIZoomOpener>();
		// Index 0 repeats wave 1, so array indices equal wave numbers 1 to 6.
		mapTags = new MapIndicatorTag[] {wave1Info, wave1Info, wave2Info, wave3Info, wave4Info, wave5Info, wave6Info};
		mapButtons = new Button[] {wave1Button, wave1Button, wave2Button, wave3Button, wave4Button, wave5Button, wave6Button};
	}

	public void OpenMission(int level)
	{
		// Six levels per sector; e.g. level 8 gives sector 2, wave 2.
		int sector = ((level-1)/6) + 1;
		// Level 12 gives sector 2, wave 6; level 13 starts sector 3 at wave 1.
		atkWave = level - ((sector-1) * 6);

		gameObject.SetActive(true);
		zoomOpener.Open();

		//Turn off all buttons
		for (int i = 0; i <= 6; i++) {
			mapButtons[i].interactable = false;
			mapButtons[i].gameObject.SetActive(false);
			mapTags[i].Idle();
		}

		//Turn on previous buttons
		if (atkWave > 1) {
			wave1Button.gameObject.SetActive(true);
			wave1Button.interactable = false;
			wave1Info.Idle();
		}

		if (atkWave > 2) {
			wave2Button.gameObject.SetActive(true);
			wave2Button.interactable = false;
			wave2Info.Idle();
		}

		if (atkWave > 3) {
			wave3Button.gameObject.SetActive(true);
			wave3Button.interactable = false;
			wave3Info.Idle();
		}

		if (atkWave > 4) {
			wave4Button.gameObject.SetActive(true);
			wave4Button.interactable = false;
			wave4Info.Idle();
		}

		if (atkWave > 5) {
			wave5Button.gameObject.SetActive(true);
			wave5Button.interactable = false;
			wave5Info.Idle();
		}
		
		commander.MissionStart( level );

		//Turn on and select current level button
		mapButtons[atkWave].gameObject.SetActive(true);
		mapButtons[atkWave].interactable = true;
		EventSystem.current.SetSelectedGameObject(mapButtons[atkWave].gameObject);

		waitingOnSpeech = true;
	}

	void Update() {
		if (waitingOnSpeech) {
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Pause"))
				commander.currentSpeech.SetTrigger("cancel");


			// Polled every frame; once the speech reaches its finished state, the tag is extended
			// once and the waiting stops.
			if (commander.currentSpeech.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash ("speech_finished")) {
				mapTags[atkWave].Extend();
				waitingOnSpeech = false;
			}
		}

	}

	/// <summary>
	/// Extends the given tag after a one-second delay.
	/// </summary>
	IEnumerator WaitExtendInfo(MapIndicatorTag info) {
		yield return new WaitForSeconds(1f);
		info.Extend();
	}
}
