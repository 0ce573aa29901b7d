/*
 * Hidden at start until the highest level reached is at least 2; pressing it shows the level
 * select panel.
 */
using UnityEngine;

public class SelectLevelButton : MonoBehaviour {


	public GameObject levelSelectPanel;


	// Use this for initialization
	void Start ()
    {
	    if (GameController.instance.highestLevel < 2)
        {
            this.gameObject.SetActive(false);
        }
	}


	public void LevelSelectPanel()
	{

		levelSelectPanel.SetActive(true);

	}
}
