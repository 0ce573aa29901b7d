/*
 * Turns a single-finger drag into player steering while the touch is on the grid. EnterGrid and
 * ExitGrid set gridTouch. While it is set, horizontal swipes step motion between -1 and 1 and pass
 * it to player.Move on every moved or stationary frame, and vertical swipes call Accelerate with 2
 * or -2. Only the first touch is read.
 */
using UnityEngine;

public class MovementGrid : MonoBehaviour
{
    public Vector2 startPos;
    /// <summary>
    /// Compared with a normalized drag direction, so a swipe must lie within about 37 degrees of an
    /// axis. A delta of (3,1) normalizes to (0.95, 0.32) and counts as right; (1,1) gives 0.71 on
    /// both axes and does nothing.
    /// </summary>
    private float deadzone = 0.8f;

    private int accel;
    private int motion;

    private bool gridTouch;

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Check for the first touch because we ignore subsequent touches
            Touch touch = Input.touches[0];

            // Check for a touch beginning phase (the first frame of contact)
            if (touch.phase == TouchPhase.Began)
            {
                RaycastHit2D hit = Physics2D.Raycast(touch.position, Vector2.zero,
                                                     Mathf.Infinity, LayerMask.NameToLayer("Grid"));
                if (hit.collider != null)
                {

                }
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if (gridTouch)
                {

                    // Using the magnitude would cause issues here
                    Vector2 curDragPos = touch.deltaPosition.normalized;

                    // Check right/left first
                    if (curDragPos.x > deadzone &&
                        motion < 1)
                    {
                        // motion changes by at most one per frame and stays within -1..1; two
                        // right swipes from -1 go to 0, then to 1.
                        motion += 1;
                    }
                    if (curDragPos.x < -deadzone &&
                        motion > -1)
                    {
                        motion -= 1;
                        Debug.Log(motion);
                    }

                    LevelController.instance.player.Move(motion);

                    // And then increase/decrease speed up/down
                    if (curDragPos.y > deadzone)
                    {
                        LevelController.instance.player.Accelerate(2f);
                    }
                    if (curDragPos.y < -deadzone)
                    {
                        LevelController.instance.player.Accelerate(-2f);
                    }
                }
            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                if (gridTouch)
                {
                    LevelController.instance.player.Move(motion);
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // motion is not reset here, so it carries into the next grid touch.
                gridTouch = false;
            }
        }
    }

    public void EnterGrid()
    {
        gridTouch = true;
    }
    public void ExitGrid()
    {
        gridTouch = false;
    }
}
