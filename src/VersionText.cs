/*
 * Shows GameController's version string in this object's Text once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionText : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Text>().text = GameController.instance.version;
    }
}
