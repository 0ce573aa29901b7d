/*
 * Drives an end-of-game panel's Animator: Win and Lose set a reset trigger and then the outcome
 * trigger, and record which outcome happened, with Win also switching the music. Update then
 * selects the matching menu button once the animation reaches its done state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GameOverPanel : MonoBehaviour
{
    Animator animator;

    public bool lose;
    public bool win;
    public GameObject winMenuButton;
    public GameObject loseMenuButton;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
   
        AnimatorStateInfo currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // This runs every frame, so the selection is set again on each frame the done state lasts.
        if (currentStateInfo.shortNameHash == Animator.StringToHash("gameoverpanel_win_done"))
        {
            EventSystem.current.SetSelectedGameObject(winMenuButton);
        }
        else if (currentStateInfo.shortNameHash == Animator.StringToHash("gameoverpanel_lose_done"))
        {
            EventSystem.current.SetSelectedGameObject(loseMenuButton);
        }
    }

    public void Lose()
    {
        animator.SetTrigger("reset");
        animator.SetTrigger("lose");
        lose = true;
        win = false;

    }

    public void Win()
    {
        animator.SetTrigger("reset");
        animator.SetTrigger("win");
        lose = false;
        win = true;

        MusicController.instance.WinTrack();
    }

    public void Reset()
    {
    }
}
