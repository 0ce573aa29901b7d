/*
 * Solar map overview that opens with a mask animation and sends missions to the right sector map.
 * Open shows the level buttons, then after 0.5 s hides the main menu buttons and focuses the close
 * button. Close plays the mask back, restores the menu buttons at once and deactivates the panel
 * after 0.55 s. StartMission turns a level into a sector and, after the mask opens, hands it to
 * that sector's OpenMission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SolarMapManager : MonoBehaviour {

	public SectorMapManager sector1;
	public SectorMapManager sector2;
	public SectorMapManager sector3;
	public SectorMapManager sector4;
	public SectorMapManager sector5;

	public CommanderController commander;

	private SectorMapManager[] sectors;

	private UIMaskOpener maskOpener;

	public GameObject sectorButtons;
	public GameObject regularMap;
	public LevelSelectButtons[] myButtons;
	public LevelSelectButtons[] myButtons2;

	public GameObject closeButton;

	void Awake() {
		maskOpener = GetComponent<UIMaskOpener>();
		sectors = new SectorMapManager[] {sector1, sector2, sector3, sector4, sector5};
		myButtons = sectorButtons.GetComponentsInChildren<LevelSelectButtons>();
		myButtons2 = regularMap.GetComponentsInChildren<LevelSelectButtons>();
	}

	/* Open solar map overview panel */
	public void Open()
	{
		gameObject.SetActive(true);
		commander.CloseCommanderBackground();

		foreach(LevelSelectButtons child in myButtons)
			child.gameObject.SetActive(true);
		foreach(LevelSelectButtons child in myButtons2)
			child.gameObject.SetActive(true);
		

		maskOpener.Open();
		StartCoroutine(WaitAfterOpen());
	}

	IEnumerator WaitAfterOpen()
	{
		yield return new WaitForSeconds (0.5f);
		MenuManager.instance.HideButtons();
		EventSystem.current.SetSelectedGameObject(closeButton);
	}

	/* Close solar map overview panel */
	public void Close()
	{
		maskOpener.Close();
		commander.CloseCommanderBackground();
		StartCoroutine(WaitAfterClose());
		MenuManager.instance.ShowButtons();
	}

	IEnumerator WaitAfterClose()
	{
		yield return new WaitForSeconds (0.55f);
		gameObject.SetActive(false);
	}

	public void StartMission(int level)
	{
		//Adjust if new game +
		if (GameController.instance.newGamePlus)
			level = level - 40;

		gameObject.SetActive(true);
		commander.CloseCommanderBackground();
		maskOpener.Open();
		// Under new game plus, level has already been reduced by 40; for example, 47 becomes 7,
		// which is sector 2, wave 1.
		StartCoroutine(WaitZoomMission(level));
	}

	IEnumerator WaitZoomMission(int level)
	{
		int sector = ((level-1)/6) + 1;
		
		yield return new WaitForSeconds (0.5f);
		// sectors is zero-based, so sector 1 is index 0.
		sectors[sector-1].gameObject.SetActive(true);
		sectors[sector-1].OpenMission(level);
	}
}
