/*
 * Drives the pre-launch panel. Every frame it refreshes lives, targets, time and the sector-wave
 * label from the level and game controllers. OpenPanel restarts the player ship, marks the level
 * as launching, shows the panel and arms it through waiting. ClosePanel acts only while armed: it
 * plays the close animation and, one second later, starts the level action, clears launching and
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class LaunchPanel : MonoBehaviour
{
	public GameObject launchButton;
	public Text fightersNumber;
	public Text targetsRemainText;
	public Text timeRemainText;
	public Text waveText;

	private Animator animator;
	private FightersCount fightersCount;
	private bool waiting;


	void Start()
	{
		animator = GetComponent<Animator>();
	}

	void Update()
	{
		UpdatePanel();
	}

	public void UpdatePanel()
	{

		fightersNumber.text = LevelController.instance.playerLives.ToString();
		// Example: 10 components, padding 2, 3 engines, max 20 gives "11 / 18".
		targetsRemainText.text = Mathf.Clamp(LevelController.instance.motherShip.shipComponentCount-LevelController.instance.targetPadding,0,1000) + LevelController.instance.motherShip.shipEngineCount + " / " + (LevelController.instance.motherShip.shipMaxComponentCount - LevelController.instance.targetPadding);
		timeRemainText.text = LevelController.instance.levelLength.ToString()+" mf";

    int currentLevel = GameController.instance.currentLevel;
    if (GameController.instance.newGamePlus)
    {
      currentLevel -= 40;
    }
    // Six waves per sector, so level 8 gives sector 2, wave 2.
    int sector = ((currentLevel - 1)/6) + 1;
    int wave = currentLevel - ((sector - 1) * 6);

    waveText.text = sector.ToString()+" - "+wave.ToString();

		// Reselected every frame so that submit input stays on the launch button.
		EventSystem.current.SetSelectedGameObject (launchButton);
	}

	public void ClosePanel()
	{
		// Repeated close calls after the first do nothing until OpenPanel rearms the panel.
		if (!waiting) {
			return;
		}

		waiting = false;
		animator.SetTrigger("close");
		StartCoroutine (DelayGameStart ());
	}

	private IEnumerator DelayGameStart(){
		yield return new WaitForSeconds (1f);
		LevelController.instance.StartAction ();
		LevelController.instance.launching = false;
		gameObject.SetActive (false);
	}

	public void OpenPanel()
	{
		LevelController.instance.player.RestartShip();
		LevelController.instance.launching = true;
		gameObject.SetActive(true);
		waiting = true;
	}
}
