using UnityEngine;

/// <summary>
/// Follows the ship's forward position, pans to the boss cannons while they open and shakes the
/// view when the ship is hit.
/// </summary>
public class CameraFollower : MonoBehaviour
{
	public static CameraFollower instance;

	public float offsetY = 3f;
	public float shudderSize = 0.15f;

	private Vector2 panTarget;
	private Vector2 panTarget2;
	private float panSwitch;
	private float panEnd;
	private float shudderEnd;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);
	}

	void Update()
	{
		Vector3 pos = new Vector3(0f, LevelController.instance.player.transform.position.y + offsetY, transform.position.z);

		// The pans hold until the cannons may fire, then the view returns to the ship.
		if (Time.time < panEnd)
		{
			Vector2 target = Time.time < panSwitch ? panTarget : panTarget2;
			pos = new Vector3(target.x, target.y, transform.position.z);
		}

		if (Time.time < shudderEnd)
			pos += new Vector3(Random.Range(-shudderSize, shudderSize), Random.Range(-shudderSize, shudderSize), 0f);

		transform.position = pos;
	}

	/// <summary>
	/// One cannon opens at 7 seconds and may fire at 14.75.
	/// </summary>
	public void PanAndWatch(Vector2 target)
	{
		panTarget = target;
		panSwitch = Time.time + 14.75f;
		panEnd = panSwitch;
	}

	/// <summary>
	/// The second of two cannons opens at 10 seconds; both may fire at 15.75.
	/// </summary>
	public void PanAndWatch2(Vector2 target1, Vector2 target2)
	{
		panTarget = target1;
		panTarget2 = target2;
		panSwitch = Time.time + 10f;
		panEnd = Time.time + 15.75f;
	}

	public void Shudder(float seconds)
	{
		shudderEnd = Time.time + seconds;
	}

	public void Reset()
	{
		panEnd = 0f;
		shudderEnd = 0f;
		transform.position = new Vector3(0f, LevelController.instance.player.transform.position.y + offsetY, transform.position.z);
	}
}
