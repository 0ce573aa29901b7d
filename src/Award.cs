/*
 * Inspector-set data for one award; UIManager shows its image, title and description.
 */
using UnityEngine;

public class Award : MonoBehaviour
{
    public Sprite awardImage;
    public string title;
    public string description;
    public string awardType = "round";
    public string vOneName;
    public int vOne;

}
