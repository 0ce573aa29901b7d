/*
 * Score popup: SpawnNumber picks the sprite for a score value and starts the float animation, and
 * the object removes itself once the animator reaches its fully transparent end state.
 */
using UnityEngine;

public class FloatingNumbers : MonoBehaviour {

	public Sprite sprite10;
	public Sprite sprite15;
	public Sprite sprite20;
    public Sprite sprite25;
    public Sprite sprite30;
    public Sprite sprite35;
    public Sprite sprite40;
    public Sprite sprite45;
    public Sprite sprite50;
    public Sprite sprite55;
    public Sprite sprite60;
    public Sprite sprite65;
    public Sprite sprite70;
    public Sprite sprite75;
    public Sprite sprite80;
    public Sprite sprite85;
    public Sprite sprite90;
    public Sprite sprite95;
    public Sprite sprite100;
    Animator animator;
	SpriteRenderer childrenderer;
	
	/// <summary>
	/// Finds the Animator and SpriteRenderer on this object or its children; Awake runs during
	/// Instantiate, so callers can call SpawnNumber right after creating the popup.
	/// </summary>
	void Awake() {
		animator = GetComponentInChildren<Animator>();
		childrenderer = GetComponentInChildren<SpriteRenderer>();
	}

	/// <summary>
	/// Polled every frame, so the popup lives until the animation reaches sprite_no_alpha.
	/// </summary>
	void Update() {
		if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("sprite_no_alpha")) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Only multiples of 5 from 10 to 100 have sprites; e.g. the default scoreValue of 20 shows
	/// sprite20, while 12 matches no branch and keeps the prefab's own sprite.
	/// </summary>
	public void SpawnNumber(int num) {
		if (num == 10) {
			childrenderer.sprite = sprite10;
		}
		if (num == 15) {
			childrenderer.sprite = sprite15;
		}
		if (num == 20) {
			childrenderer.sprite = sprite20;
		}
        if (num == 25)
        {
            childrenderer.sprite = sprite25;
        }
        if (num == 30)
        {
            childrenderer.sprite = sprite30;
        }
        if (num == 35)
        {
            childrenderer.sprite = sprite35;
        }
        if (num == 40)
        {
            childrenderer.sprite = sprite40;
        }
        if (num == 45)
        {
            childrenderer.sprite = sprite45;
        }
        if (num == 50)
        {
            childrenderer.sprite = sprite50;
        }
        if (num == 55)
        {
            childrenderer.sprite = sprite55;
        }
        if (num == 60)
        {
            childrenderer.sprite = sprite60;
        }
        if (num == 65)
        {
            childrenderer.sprite = sprite65;
        }
        if (num == 70)
        {
            childrenderer.sprite = sprite70;
        }
        if (num == 75)
        {
            childrenderer.sprite = sprite75;
        }
        if (num == 80)
        {
            childrenderer.sprite = sprite80;
        }
        if (num == 85)
        {
            childrenderer.sprite = sprite85;
        }
        if (num == 90)
        {
            childrenderer.sprite = sprite90;
        }
        if (num == 95)
        {
            childrenderer.sprite = sprite95;
        }
        if (num == 100)
        {
            childrenderer.sprite = sprite100;
        }
        // The trigger fires whatever the value, so an unmatched score still floats and then
        // removes itself.
        animator.SetTrigger ("float");
	}
}
