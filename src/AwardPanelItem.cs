/*
 * Award entry in the awards list: when the UI selects it, it copies its award into the panel's
 * detail view and asks the scroller to bring its item number into view, using its own height.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AwardPanelItem : MonoBehaviour, ISelectHandler {
    public Award award;
    public AwardsPanel panel;

    public int itemNumber;
    public Text labelText;
    public Image awardImage;
    public GameObject shineImage1;
    public GameObject shineImage2;

    public void OnSelect(BaseEventData eventData)
    {
        panel.detailAwardImage.sprite = award.awardImage;
        panel.detailAwardTitle.text = award.title;
        panel.detailAwardDesc.text = award.description;

        float buttonHeight = this.GetComponent<RectTransform>().sizeDelta.y;
        panel.scrollRect.UpdatePosition(itemNumber, buttonHeight);
    }
}
