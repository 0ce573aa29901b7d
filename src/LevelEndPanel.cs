using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelEndPanel : MonoBehaviour
{
	public Text prevScoreLabel;
	public Text levelScoreLabel;
	public Text distanceLabel;
	public Text shotsFiredLabel;
	public Text bombsFiredLabel;
	public Text fightersLabel;
	public Text currentLabel;
	
	public Text prevScoreText;
	public Text levelScoreText;
	public Text distanceText;
	public Text shotsFiredText;
	public Text bombsFiredText;
	public Text fightersText;
	public Text currentText;

	private bool lowScoreBool;
	public GameObject lowScoreText;
	
	public GameObject launchButton;
	private Text[] labelTexts;
	private Text[] scoreTexts;
	private string[] labels;
	private int[] scores;
	private float lineWaiter = 0.2f;

	private int newScore;
	private int fightersBuilt;
	
	public FightersCount fightersCount;
	
	void Awake()
	{
		MakeTextArrays();	//Because Start() can't be trusted to create the UI before Show() is called
	}
	
	private void MakeTextArrays()
	{
		labelTexts = new Text[] {prevScoreLabel, levelScoreLabel, distanceLabel, shotsFiredLabel, bombsFiredLabel, fightersLabel, currentLabel};
		scoreTexts = new Text[] {prevScoreText, levelScoreText, distanceText, shotsFiredText, bombsFiredText, fightersText, currentText};
		
		labels = new string[] {"pRevioUs scorE", "lEvel scorE", "distancE BonUs", "shots Fired", "BomBs Fired", "Fighters", "cUrrent scorE"};
	}
	
	private void MakeScores()
	{
		lineWaiter = 0.2f;
		lowScoreBool = false;
		
		newScore = GameController.instance.score;
		newScore += LevelController.instance.levelScore;
		
		int distanceBonusScore = LevelController.instance.levelLength * GameController.instance.distanceBonus;
		newScore += distanceBonusScore;
		
		int shotFiredPenalty = -(LevelController.instance.shotsFired * GameController.instance.costPerShot);
		newScore += shotFiredPenalty;
		
		int bombFiredPenalty = -(LevelController.instance.bombsFired * GameController.instance.costPerBomb);
		newScore += bombFiredPenalty;
		
		// Rebuilds the fleet back to six lives; for example, 2 lives left means 4 fighters to
		// build.
		fightersBuilt = 6 - LevelController.instance.playerLives;
		
		int fighterPenalty = fightersBuilt * GameController.instance.fighterCost;			
		// If the full rebuild costs more than the score, only as many fighters as the score can
		// pay for are built. With newScore 1590 and fighterCost 500, the 4 fighters (2000) drop to
		// 1590/500 = 3, costing 1500 and leaving 90. A negative score gives 0 fighters.
		if (fighterPenalty > newScore)
		{
			lowScoreBool = true;
			
			fightersBuilt = Mathf.Max(0, newScore) / GameController.instance.fighterCost;
			fighterPenalty = fightersBuilt * GameController.instance.fighterCost;
		}
		
		
		newScore -= fighterPenalty;
		
		StatsTracker.instance.RecordScore(newScore);
		
		// MakeScores changes playerLives itself, so each call adds the built fighters again.
		LevelController.instance.playerLives += fightersBuilt;
		
		scores = new int[] {GameController.instance.score, LevelController.instance.levelScore, distanceBonusScore,
							shotFiredPenalty, bombFiredPenalty, -fighterPenalty, newScore};
	}
	
	public void ClearScores()
	{
		MakeTextArrays();	//Ensure text arrays are present
		
		launchButton.SetActive(false);	//Appears once scores have finished tallying
		fightersCount.UpdateFighters(0);	//Appears with scores
		
		lowScoreText.SetActive(false);	//Only appears if bonus is unaffordable
		
		for (int i = 1; i <= 6; i++)	//Doesn't include static prevScore label
		{
			labelTexts[i].text = string.Empty;
			scoreTexts[i].text = string.Empty;
		}
	}
	
	void Update()
	{
		// Holding Escape commits the score and shows the launch button at once. Coroutines that
		// have not yet begun a wait use the much shorter lineWaiter; any wait already running
		// finishes as it was.
		if (Input.GetKey(KeyCode.Escape))
		{
			launchButton.SetActive(true);
			EventSystem.current.SetSelectedGameObject(launchButton);
			lineWaiter = 0.001f;
			GameController.instance.score = newScore;
			GameController.instance.scoreLocked = true;
		}
	}
	
	public void ShowScores()
	{
		ClearScores();
		
		fightersCount.UpdateFighters(0);
		
		MakeScores();
		StartCoroutine(ShowLabel(0));
	}
	
	IEnumerator ShowLabel(int line)
	{
		yield return new WaitForSeconds(lineWaiter);

		labelTexts[line].text = labels[line];
		
		// The shot and bomb lines also show the raw counts after the label text.
		if (line == 3)
			labelTexts[line].text += " -- " + LevelController.instance.shotsFired;
		
		if (line == 4)
			labelTexts[line].text += " -- " + LevelController.instance.bombsFired;			
		
		StartCoroutine(ShowScore(line));
		
		// Labels 0 to 5 chain themselves; label 6 is started by ShowScore or CountFighters once
		// the fighter line is done.
		if (line < 5)
			StartCoroutine(ShowLabel(line + 1));
			
		if (line == 6)
		{
			yield return new WaitForSeconds(0.1f);
			launchButton.SetActive(true);
			EventSystem.current.SetSelectedGameObject(launchButton);
			
			GameController.instance.score = newScore;
			GameController.instance.scoreLocked = true;
		}
	}
	
	IEnumerator ShowScore(int line)
	{
		yield return new WaitForSeconds(lineWaiter);
		
		scoreTexts[line].text = "0";
 
		// Steps by about 1/60 of the score per tick, at least 1; for example, 600 counts in steps
		// of 10.
		int countdiff = Mathf.Clamp(Mathf.Abs(scores[line] / 60), 1, scores[line]);
		
		if (scores[line] == 0)	//Skip labels with no corresponding score
		{
			if (line == 5)	//Spawn subroutine to show 'fighters launched' line
				StartCoroutine(ShowLabel(6));
			
			scoreTexts[line].text = "0";
			yield break;
		}
		
		if (line == 5)	//Fighters are treated differently
		{
			StartCoroutine(CountFighters());
			yield break;
		}
		
		float waiter = 0.001f;
		
		// Small scores get a longer tick: a score of 30 gives step 1 and a wait of 1/60 s per
		// tick.
		if (Mathf.Abs(scores[line]) < 60)
			waiter = countdiff / 60f;
			
		// For negative entries (the penalties) the condition fails at i = 0, so the final value is
		// written directly below.
		for (int i = 0; i <= scores[line]; i += countdiff)
		{
			yield return new WaitForSeconds(waiter);
			scoreTexts[line].text = string.Empty + i;
		}
		scoreTexts[line].text = string.Empty + scores[line];
	}
	
	
	/// <summary>
	/// Counts toward num one step at a time, assigning every value within the same call, so the
	/// text ends on num.
	/// </summary>
	void CountUp(Text textobj, int num)
	{
		if (num > 0)
		{
			for (int i = 0; i <= num; i += 1)
			{
				textobj.text = string.Empty + i;
			}
		}
		else
		{
			for (int i = 0; i >= num; i -= 1)
			{
				textobj.text = string.Empty + i;
			}
		}
	}
	
	IEnumerator CountFighters()
	{
		float waiter = 0.2f;
		
		// scores[5] is zero or negative, so this steps down by fighterCost. A 1500 penalty at cost
		// 500 shows 0, -500, -1000, -1500, 0.2 s apart, with fightersCount reaching 1, 2 and 3 as
		// each fighter is paid for.
		for (int i = 0; i >= scores[5]; i -= GameController.instance.fighterCost)
		{
			yield return new WaitForSeconds(waiter);
			scoreTexts[5].text = string.Empty + i;
			
			int currentFightersLost = i / GameController.instance.fighterCost;
			if (currentFightersLost < 0)
				fightersCount.UpdateFighters(-(i / GameController.instance.fighterCost));
		}
		
		StartCoroutine(ShowLabel(6));
		
		if (lowScoreBool)
			lowScoreText.SetActive(true);
	}
}
