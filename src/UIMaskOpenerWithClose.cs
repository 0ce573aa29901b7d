/*
 * Sends open and close triggers to a mask animator; after Close it deactivates its own object once
 * the base layer reaches closed.
 */
using UnityEngine;

public class UIMaskOpenerWithClose : MonoBehaviour
{
    public Animator maskAnimator;
    private bool closing;

    void Start()
    {

    }

    void Update()
    {
        if (closing)
        {
            if(maskAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("closed"))
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void Open()
    {
        maskAnimator.SetTrigger("open");
        // Open clears the flag, so reopening mid-close cancels the pending deactivation.
        closing = false;
    }

    public void Close()
    {
        maskAnimator.SetTrigger("close");
        closing = true;
    }
}
