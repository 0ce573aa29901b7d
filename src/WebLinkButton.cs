/*
 * Opens buttonURL through the system's default handler when clicked.
 */
using UnityEngine;

public class WebLinkButton : MonoBehaviour {

	public string buttonURL;
		
	public void OnClick()
    {
        Application.OpenURL(buttonURL);
	}
}
