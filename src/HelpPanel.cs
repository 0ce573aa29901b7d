/*
 * Help screen with a table of contents and six pages, shown over the menu. Open refreshes which
 * enemy icons and page sections are visible from the highest level the player has reached, resets
 * to the contents page, selects the close button and hides the menu buttons. Close reverses this
 * and returns focus to the help button. The Activate methods move the selection to a named button,
 * and the page 4 and page 5 next methods fall back to the close button when the next button is
 * hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HelpPanel : MonoBehaviour {

    public GameObject helpButton;
    public GameObject closeButton;

    public GameObject tocPage;

    public GameObject page1;
    public GameObject page2;
    public GameObject page3;
    public GameObject page4;
    public GameObject page5;
    public GameObject page6;

    public GameObject upgradeLabel;
    public GameObject radarButton;
    public GameObject pg4NextButton;
    public GameObject pg5NextButton;

    public GameObject iconTurret;
    public GameObject iconToughCannon;
    public GameObject iconToughTurret;
    public GameObject iconShieldGen;
    public GameObject iconDockedTurret;
    public GameObject iconFighterBay;
    public GameObject iconMagnator;
    public GameObject iconShieldedSensor;

    public GameObject pg1PrevButton;
    public GameObject pg1NextButton;

    public GameObject pg2PrevButton;
    public GameObject pg2NextButton;

    public GameObject pg3PrevButton;
    public GameObject pg3NextButton;

    public GameObject pg4PrevButton;
    public GameObject pg5PrevButton;

    void Update()
    {
        // Escape or the Pause input closes the panel; GetKeyDown fires once per press.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Pause"))
        {
            Close();
        }
    }

    public void Close()
    {
        // The menu buttons are shown again and focus goes back to the help button before this
        // object is deactivated.
        MenuManager.instance.ShowButtons();
        EventSystem.current.SetSelectedGameObject(helpButton);
        this.gameObject.SetActive(false);
    }

    public void Open()
    {
        // Visibility is refreshed on every opening, so icons unlocked since the last view appear.
        UpdatePanel();
        // Whatever page was open last time, the panel always starts on the contents page.
        tocPage.SetActive(true);
        page1.SetActive(false);
        page2.SetActive(false);
        page3.SetActive(false);
        page4.SetActive(false);
        page5.SetActive(false);
        page6.SetActive(false);
        this.gameObject.SetActive(true);

        EventSystem.current.SetSelectedGameObject(closeButton);
        MenuManager.instance.HideButtons();
    }

    private void UpdatePanel()
    {
        // Each icon appears once highestLevel reaches its threshold: at 8, the turret, tough
        // cannon, tough turret and shield generator icons show, while the docked turret, fighter
        // bay, magnator and shielded sensor icons stay hidden.
        if (GameController.instance.highestLevel >= 3)
        {
            iconTurret.SetActive(true);
        }
        else
        {
            iconTurret.SetActive(false);
        }

        if (GameController.instance.highestLevel >= 6)
        {
            iconToughCannon.SetActive(true);
            iconToughTurret.SetActive(true);
        }
        else
        {
            iconToughCannon.SetActive(false);
            iconToughTurret.SetActive(false);
        }

        if (GameController.instance.highestLevel >= 8)
        {
            iconShieldGen.SetActive(true);
        }
        else
        {
            iconShieldGen.SetActive(false);
        }

        if (GameController.instance.highestLevel >= 12)
        {
            iconDockedTurret.SetActive(true);
        }
        else
        {
            iconDockedTurret.SetActive(false);
        }

        if (GameController.instance.highestLevel >= 20)
        {
            iconFighterBay.SetActive(true);
        }
        else
        {
            iconFighterBay.SetActive(false);
        }

        if (GameController.instance.highestLevel >= 22)
        {
            iconMagnator.SetActive(true);
        }
        else
        {
            iconMagnator.SetActive(false);
        }

        if (GameController.instance.highestLevel >= 26)
        {
            iconShieldedSensor.SetActive(true);
        }
        else
        {
            iconShieldedSensor.SetActive(false);
        }

        //page 4
        if (GameController.instance.highestLevel >= 7)
        {
            upgradeLabel.SetActive(true);
            pg4NextButton.SetActive(true);
        }
        else
        {
            upgradeLabel.SetActive(false);
            pg4NextButton.SetActive(false);
        }

        //page 5
        if (GameController.instance.highestLevel >= 10)
        {
            radarButton.SetActive(true);
            pg5NextButton.SetActive(true);
        }
        else
        {
            radarButton.SetActive(false);
            pg5NextButton.SetActive(false);
        }
    }

    public void ActivatePg1Next()
    {
        EventSystem.current.SetSelectedGameObject(pg1NextButton);
    }
    public void ActivatePg2Next()
    {
        EventSystem.current.SetSelectedGameObject(pg2NextButton);
    }
    public void ActivatePg3Next()
    {
        EventSystem.current.SetSelectedGameObject(pg3NextButton);
    }
    public void ActivatePg4Next()
    {
        // This matches the level-7 gate in UpdatePanel, so focus never lands on a hidden next
        // button and goes to the close button instead.
        if (GameController.instance.highestLevel >= 7)
        {
            EventSystem.current.SetSelectedGameObject(pg4NextButton);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(closeButton);
        }
    }
    public void ActivatePg5Next()
    {
        // Same fallback, tied to the level-10 gate on page 5.
        if (GameController.instance.highestLevel >= 10)
        {
            EventSystem.current.SetSelectedGameObject(pg5NextButton);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(closeButton);
        }
    }

    public void ActivatePg1Prev()
    {
        EventSystem.current.SetSelectedGameObject(pg1PrevButton);
    }
    public void ActivatePg2Prev()
    {
        EventSystem.current.SetSelectedGameObject(pg2PrevButton);
    }
    public void ActivatePg3Prev()
    {
        EventSystem.current.SetSelectedGameObject(pg3PrevButton);
    }
    public void ActivatePg4Prev()
    {
        EventSystem.current.SetSelectedGameObject(pg4PrevButton);
    }
    public void ActivatePg5Prev()
    {
        EventSystem.current.SetSelectedGameObject(pg5PrevButton);
    }

    public void ActivateCloseButton()
    {
        EventSystem.current.SetSelectedGameObject(closeButton);
    }

}
