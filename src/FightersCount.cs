/*
 * Shows only the fighter icon at index num - 1: num 2 shows fighters[1], and num 0 shows none.
 */
using UnityEngine;

public class FightersCount : MonoBehaviour {

    public GameObject[] fighters;

    public void UpdateFighters(int num)
    {
        foreach (GameObject fighter in fighters)
        {
            fighter.SetActive(false);
        }

        if (num > 0)
        {
            fighters[num - 1].SetActive(true);
        }
    }
}
