/*
 * Shows the awards the player owns as a list of generated entries. OpenPanel hides the menu
 * buttons, destroys the entries from the last opening and rebuilds the list from the ten ownership
 * flags in StatsTracker, with one entry per owned award in a fixed order. ClosePanel gives focus
 * back to the menu. Each entry gets a 1-based item number and a reference back to this panel,
 * which it uses when selected to fill the detail view and drive the scroller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class AwardsPanel : MonoBehaviour {
    public GameObject contentBox;
    public AwardPanelItem awardItem;
    public GameObject menuAwardsButton;
    public ScrollRectScroller scrollRect;
    public Image detailAwardImage;
    public Text detailAwardTitle;
    public Text detailAwardDesc;
    public List<AwardPanelItem> listOfAwardItems;
    private int listCounter;

    private void Awake()
    {
        listOfAwardItems = new List<AwardPanelItem>();
    }

    void Update()
    {
        // Escape closes the panel the same way the close button does, showing the menu buttons
        // again and restoring their focus.
        if (Input.GetKey(KeyCode.Escape))
        {
            ClosePanel();
        }
    }

    public void ClosePanel()
    {
        MenuManager.instance.buttons.SetActive(true);
        // Focus moves to menuAwardsButton before this object is hidden, so keyboard or controller
        // navigation still has a selected control.
        EventSystem.current.SetSelectedGameObject(menuAwardsButton);
        this.gameObject.SetActive(false);
    }

    public void OpenPanel()
    {
        MenuManager.instance.buttons.SetActive(false);
        // Entries from the previous opening are destroyed and the counter is reset, so reopening
        // never duplicates entries and numbering starts again at 1.
        foreach (AwardPanelItem i in listOfAwardItems)
        {
            Destroy(i.gameObject);
        }
        listOfAwardItems = new List<AwardPanelItem>();
        listCounter = 0;
        this.gameObject.SetActive(true);
        UpdateAwards();
    }

    private void UpdateAwards()
    {
        if (StatsTracker.instance.awardOneOwned)
            MakeAward(StatsTracker.instance.award1);
        if (StatsTracker.instance.awardTwoOwned)
            MakeAward(StatsTracker.instance.award2);
        
        if (StatsTracker.instance.awardThreeOwned)
            MakeAward(StatsTracker.instance.award3);
        
        if (StatsTracker.instance.awardFourOwned)
            MakeAward(StatsTracker.instance.award4);
        
        if (StatsTracker.instance.awardFiveOwned)
            MakeAward(StatsTracker.instance.award5);
        
        if (StatsTracker.instance.awardSixOwned)
            MakeAward(StatsTracker.instance.award6);
        
        if (StatsTracker.instance.awardSevenOwned)
            MakeAward(StatsTracker.instance.award7);
        
        if (StatsTracker.instance.awardEightOwned)
            MakeAward(StatsTracker.instance.award8);
        
        if (StatsTracker.instance.awardNineOwned)
            MakeAward(StatsTracker.instance.award9);
        
        if (StatsTracker.instance.awardTenOwned)
            MakeAward(StatsTracker.instance.award10);

        // The first entry is selected so its details show at once; with no owned awards nothing is
        // selected.
        if (listOfAwardItems.Count > 0 && listOfAwardItems[0] != null)
        {
            EventSystem.current.SetSelectedGameObject(listOfAwardItems[0].gameObject);
        }
    }

    private void MakeAward(Award award)
    {
        AwardPanelItem newAwardItem = Instantiate(awardItem);
        newAwardItem.labelText.text = award.title;
        newAwardItem.awardImage.sprite = award.awardImage;
        newAwardItem.award = award;
        newAwardItem.panel = this;
        // Award types other than these two leave the prefab's shine images as they were.
        if (award.awardType == "round")
        {
            newAwardItem.shineImage1.SetActive(true);
            newAwardItem.shineImage2.SetActive(false);
        }
        else if (award.awardType == "star")
        {
            newAwardItem.shineImage1.SetActive(false);
            newAwardItem.shineImage2.SetActive(true);
        }
        newAwardItem.transform.SetParent(contentBox.transform);
        // Scale is reset after parenting because SetParent keeps the world scale by default, which
        // can leave a local scale other than one under a scaled canvas.
        newAwardItem.transform.localScale = Vector3.one;
        // The pre-increment makes numbers 1-based: the third award made gets 3, and the scroller's
        // item count is updated to 3 as well.
        newAwardItem.itemNumber = ++listCounter;
        scrollRect.scrollItems = listCounter;

        listOfAwardItems.Add(newAwardItem);
    }
}
