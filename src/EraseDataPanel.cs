/*
 * Erase-data confirmation panel: opening it focuses its cancel button, and cancelling moves focus
 * back to the settings cancel button before the panel hides itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EraseDataPanel : MonoBehaviour {

    public GameObject eraseCancelButton;
    public GameObject settingsCancelButton;

    public void Open()
    {
        this.gameObject.SetActive(true);

         EventSystem.current.SetSelectedGameObject(eraseCancelButton);
    }

    public void Cancel()
    {
        EventSystem.current.SetSelectedGameObject(settingsCancelButton);
        this.gameObject.SetActive(false);
    }
}
