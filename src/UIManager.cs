/*
 * Drives the in-game HUD each frame from LevelController and GameController. The throttle slider
 * follows the player's speed and both target texts show the remaining target count. In fullscreen
 * mode the two right-hand panel variants are also refreshed with wave, level length, targets,
 * score and up to six life icons. Other methods, called from outside, show or hide GUI pieces,
 * toggle the xadar panel and its screen animations, choose a panel layout by resolution, and play
 * the award announcement. Panels 1 and 2 get identical values; SetWidescreen decides which one is
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public CanvasScaler gameCanvasScaler;

    [Header("Ingame vars")]
    public Slider throttleSlider;
    public Text targetText1;
    public Text targetText2;
    public Text rightPanel1Wave;
    public Text rightPanel1Time;
    public Text rightPanel1Targets;
    public Text rightPanel1Score;
    public Text rightPanel2Wave;
    public Text rightPanel2Time;
    public Text rightPanel2Targets;
    public Text rightPanel2Score;
    public Sprite fighterOn;
    public Sprite fighterOff;
    public Image rightPanel1fighter1;
    public Image rightPanel1fighter2;
    public Image rightPanel1fighter3;
    public Image rightPanel1fighter4;
    public Image rightPanel1fighter5;
    public Image rightPanel1fighter6;
    public Image rightPanel2fighter1;
    public Image rightPanel2fighter2;
    public Image rightPanel2fighter3;
    public Image rightPanel2fighter4;
    public Image rightPanel2fighter5;
    public Image rightPanel2fighter6;
    public GameObject ingameGUI;
    public GameObject pauseBtn;
    public GameObject throttleBar;
    public GameObject xadarPanel;
    public GameObject rightPanel1;
    public GameObject rightPanel2;
    public GameObject leftPanel1;
    public GameObject leftPanel2;
    public Animator tvScreen1;
    public Animator tvScreen2;

    public Animator awardAnnouncer;
    public Image awardImage1;
    public Text awardName;
    public Text awardDescription;
    public Animator awardImage2Anim;
    public Image awardImage2;
    public Animator awardImage3Anim;
    public Image awardImage3;

    private int lastScore = 0;
    private bool isXadarEnabled;

    private void Update()
    {
        // maxValue is set before value so the new speed is not clamped against a stale maximum.
        throttleSlider.maxValue = LevelController.instance.player.maxSpeed;
        throttleSlider.value = LevelController.instance.player.speedV;

        // Remaining targets are components minus targetPadding, clamped to 0..1000, plus engines,
        // which padding never reduces: 12 components, padding 2 and 3 engines show 13; 1 component
        // with padding 2 clamps to 0 and shows just the 3 engines.
        targetText1.text = "targets\nremaining\n\n" + (Mathf.Clamp(LevelController.instance.motherShip.shipComponentCount - LevelController.instance.targetPadding, 0, 1000) + LevelController.instance.motherShip.shipEngineCount).ToString();
        // The same count is computed at each target display, so a change to it must be made at
        // every copy.
        targetText2.text = "targets: " + (Mathf.Clamp(LevelController.instance.motherShip.shipComponentCount - LevelController.instance.targetPadding, 0, 1000) + LevelController.instance.motherShip.shipEngineCount).ToString();

        // Outside fullscreen the right panels are not written and keep whatever they last showed.
        if (GameController.instance.fullscreen) {
            RightPanelUpdate();
        }
    }

    private void RightPanelUpdate()
    {
        if (GameController.instance.gameActive)
        {
            int currentLevel = GameController.instance.currentLevel;
            // New game plus levels are shifted back by 40 so they reuse the first run's numbering:
            // level 47 becomes 7, which shows as 2 - 1.
            if (GameController.instance.newGamePlus)
            {
                currentLevel = currentLevel - 40;
            }
            // Six waves per sector: level 8 gives sector 2, wave 2; level 6 gives sector 1, wave 6.
            int sector = ((currentLevel - 1) / 6) + 1;
            int wave = currentLevel - ((sector - 1) * 6);

            rightPanel1Wave.text = sector + " - " + wave;
            rightPanel1Time.text = LevelController.instance.levelLength.ToString();
            rightPanel1Targets.text = (Mathf.Clamp(LevelController.instance.motherShip.shipComponentCount - LevelController.instance.targetPadding, 0, 1000) + LevelController.instance.motherShip.shipEngineCount).ToString();
            // Score is the game score plus this level's score, minus the shot and bomb costs: 500
            // + 120 − 30 shots × 2 − 4 bombs × 10 gives 520.
            int score = LevelController.instance.levelScore + GameController.instance.score - (LevelController.instance.shotsFired * GameController.instance.costPerShot) - (LevelController.instance.bombsFired * GameController.instance.costPerBomb);
            // A locked score shows only the game score, leaving out this level's earnings and
            // costs.
            if (GameController.instance.scoreLocked)
            {
                score = GameController.instance.score;
            }
            // lastScore keeps the final figure for display after the game stops being active.
            lastScore = score;
            rightPanel1Score.text = score.ToString();

            rightPanel2Wave.text = sector + " - " + wave;
            rightPanel2Time.text = LevelController.instance.levelLength.ToString();
            rightPanel2Targets.text = (Mathf.Clamp(LevelController.instance.motherShip.shipComponentCount - LevelController.instance.targetPadding, 0, 1000) + LevelController.instance.motherShip.shipEngineCount).ToString();
            rightPanel2Score.text = score.ToString();

            // Icon n is lit when playerLives is at least n, so 3 lives light the first three and
            // dim the rest; more than six lives still light only six.
            if(LevelController.instance.playerLives >= 1)
            {
                rightPanel1fighter1.sprite = fighterOn;
                rightPanel2fighter1.sprite = fighterOn;
            } else
            {
                rightPanel1fighter1.sprite = fighterOff;
                rightPanel2fighter1.sprite = fighterOff;
            }
            if (LevelController.instance.playerLives >= 2)
            {
                rightPanel1fighter2.sprite = fighterOn;
                rightPanel2fighter2.sprite = fighterOn;
            }
            else
            {
                rightPanel1fighter2.sprite = fighterOff;
                rightPanel2fighter2.sprite = fighterOff;
            }
            if (LevelController.instance.playerLives >= 3)
            {
                rightPanel1fighter3.sprite = fighterOn;
                rightPanel2fighter3.sprite = fighterOn;
            }
            else
            {
                rightPanel1fighter3.sprite = fighterOff;
                rightPanel2fighter3.sprite = fighterOff;
            }
            if (LevelController.instance.playerLives >= 4)
            {
                rightPanel1fighter4.sprite = fighterOn;
                rightPanel2fighter4.sprite = fighterOn;
            }
            else
            {
                rightPanel1fighter4.sprite = fighterOff;
                rightPanel2fighter4.sprite = fighterOff;
            }
            if (LevelController.instance.playerLives >= 5)
            {
                rightPanel1fighter5.sprite = fighterOn;
                rightPanel2fighter5.sprite = fighterOn;
            }
            else
            {
                rightPanel1fighter5.sprite = fighterOff;
                rightPanel2fighter5.sprite = fighterOff;
            }
            if (LevelController.instance.playerLives >= 6)
            {
                rightPanel1fighter6.sprite = fighterOn;
                rightPanel2fighter6.sprite = fighterOn;
            }
            else
            {
                rightPanel1fighter6.sprite = fighterOff;
                rightPanel2fighter6.sprite = fighterOff;
            }

        } else //not game active
        {
            // Outside an active game the panels are blanked, except for the last score seen while
            // active (0 before any game), and every life icon is dimmed.
            rightPanel1Wave.text = string.Empty;
            rightPanel1Time.text = string.Empty;
            rightPanel1Targets.text = string.Empty;
            rightPanel1Score.text = lastScore.ToString();

            rightPanel2Wave.text = string.Empty;
            rightPanel2Time.text = string.Empty;
            rightPanel2Targets.text = string.Empty;
            rightPanel2Score.text = lastScore.ToString();

            rightPanel1fighter1.sprite = fighterOff;
            rightPanel1fighter2.sprite = fighterOff;
            rightPanel1fighter3.sprite = fighterOff;
            rightPanel1fighter4.sprite = fighterOff;
            rightPanel1fighter5.sprite = fighterOff;
            rightPanel1fighter6.sprite = fighterOff;
            rightPanel2fighter1.sprite = fighterOff;
            rightPanel2fighter2.sprite = fighterOff;
            rightPanel2fighter3.sprite = fighterOff;
            rightPanel2fighter4.sprite = fighterOff;
            rightPanel2fighter5.sprite = fighterOff;
            rightPanel2fighter6.sprite = fighterOff;
        }
    }

    public void EnableGUI()
    {
        // In fullscreen ingameGUI is left as it is, while the throttle bar and pause button are
        // shown in both modes.
        if (!GameController.instance.fullscreen) {
            ingameGUI.SetActive(true);
        }
        throttleBar.SetActive(true);
        pauseBtn.SetActive(true);
    }

    public void DisableGUI()
    {
        if (!GameController.instance.fullscreen) {
            ingameGUI.SetActive(false);
        }
        throttleBar.SetActive(false);
        pauseBtn.SetActive(false);
    }

    public void EnableXadar()
    {
        // The flag turns repeat calls into no-ops, so the screens get one open trigger per change
        // of state.
        if (isXadarEnabled)
        {
            return;
        }
        isXadarEnabled = true;
        xadarPanel.SetActive(true);
        // targetText1 is hidden while the xadar panel is up, and DisableXadar shows it again.
        targetText1.gameObject.SetActive(false);
        if (tvScreen1.gameObject.activeSelf)
        {
            tvScreen1.SetTrigger("open");
        }
        if (tvScreen2.gameObject.activeSelf) { 
            tvScreen2.SetTrigger("open");
        }
    }

    public void DisableXadar()
    {
        if (!isXadarEnabled)
        {
            return;
        }
        isXadarEnabled = false;
        xadarPanel.SetActive(false);
        targetText1.gameObject.SetActive(true);
        if (tvScreen1.gameObject.activeSelf)
        {
            tvScreen1.SetTrigger("close");
        }
        if (tvScreen2.gameObject.activeSelf) { 
            tvScreen2.SetTrigger("close");
        }
    }

    public void SetWidescreen(int res)
    {

        // Only 1080 selects the second panel set; any other value selects the first.
        if (res == 1080)
        {
            rightPanel1.SetActive(false);
            rightPanel2.SetActive(true);
            leftPanel1.SetActive(false);
            leftPanel2.SetActive(true);
        }
        else
        {
            rightPanel1.SetActive(true);
            rightPanel2.SetActive(false);
            leftPanel1.SetActive(true);
            leftPanel2.SetActive(false);
        }
    }

    public void AnnounceAward(Award award)
    {
        // The same sprite goes to all three award images, and their animators are triggered
        // together with the announcer.
        awardImage1.sprite = award.awardImage;
        awardImage2.sprite = award.awardImage;
        awardImage3.sprite = award.awardImage;
        awardName.text = award.title;
        awardDescription.text = award.description;
        awardAnnouncer.SetTrigger("open");
        awardImage2Anim.SetTrigger("open");
        awardImage3Anim.SetTrigger("open");
    }
}
