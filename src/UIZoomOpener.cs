/*
 * Runs a two-step zoom. Open fades the background in and starts zooming, then shows uiFrame once
 * the zoom animator reaches zoomed. Close hides uiFrame at once, fades out and zooms out, then
 * deactivates this object on reaching idle.
 */
using UnityEngine;

public class UIZoomOpener : MonoBehaviour
{
    public Animator zoomAnimator;
    public GameObject uiFrame;

    public Animator backgroundAnimator;

    private bool closing;
    private bool opening;

    void Update()
    {
        if (closing)
        {
            if (zoomAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("idle"))
            {
                gameObject.SetActive(false);
                // Each flag is cleared once its state is reached, so its action runs a single
                // time.
                closing = false;
            }
        }
        if (opening)
        {
            if (zoomAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("zoomed"))
            {
                uiFrame.SetActive(true);
                opening = false;
            }
        }
    }

    public void Open()
    {
        backgroundAnimator.SetTrigger("fadein");
        zoomAnimator.SetTrigger("zoomin");
        opening = true;
    }

    public void Close()
    {
        backgroundAnimator.SetTrigger("fadeout");
        uiFrame.SetActive(false);
        zoomAnimator.SetTrigger("zoomout");
        closing = true;
    }

   
}
