/*
 * Sends open and close triggers to an assigned mask animator; Start and Update are empty.
 */
using UnityEngine;

public class UIMaskOpener : MonoBehaviour
{
    public Animator maskAnimator;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Open()
    {
        maskAnimator.SetTrigger("open");
    }

    public void Close()
    {
        maskAnimator.SetTrigger("close");
    }
}
