using UnityEngine;
using UnityEngine.UI;

public class Shield : MonoBehaviour {
	public ShieldRipple shieldRipple;	// The prefab to spawn when we're hit with a laser to display where we're hit
	public int numShields;				// How many hits this shield can take before it breaks
	public Animator animator;			// The animator to display this shield
	protected bool destroyed;			// Whether or not we're broken
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// The flag stops the break trigger firing again every frame; <= 0 also covers a count that
		// drops below zero.
		if(!destroyed && numShields <= 0) {
			animator.SetTrigger("destroy");
			destroyed = true;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "LaserBolt" || other.tag == "PiercingLaserBolt") {
			// Resolve the angle between the laser and the shield
			Vector2 mypos = transform.position;
			Vector2 otherpos = other.transform.position;
			Vector2 delta = otherpos - mypos;
			// Angle from the shield centre toward the bolt, plus 90: a bolt straight above gives
			// 90+90=180 degrees.
			float resultingAngle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg + 90;
			
			// Spawn a new ripple and give it the right location and rotation
			ShieldRipple shine = Instantiate(shieldRipple, transform.position, Quaternion.identity);
			shine.Spawn(transform.position, resultingAngle);
		}
	}
}
