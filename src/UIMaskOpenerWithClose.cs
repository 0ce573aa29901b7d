using UnityEngine;

/// <summary>
/// Unlike UIMaskOpener, this deactivates its own object once the close animation reaches the closed
/// state.
/// </summary>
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
            // The closing flag is never cleared, so after a later Open the object would switch off
            // again whenever the state is closed.
            if(maskAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("closed"))
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void Open()
    {
        maskAnimator.SetTrigger("open");
    }

    public void Close()
    {
        maskAnimator.SetTrigger("close");
        closing = true;
    }
}
