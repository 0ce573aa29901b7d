using UnityEngine;

/// <summary>
/// A mothership turret that turns to face the player and fires a cannon shot from its muzzle when
/// the player is within range.
/// </summary>
public class SingleTurret : EnemyObject
{
	public GameObject cannonShot;
	public GameObject cannonMuzzle;
	public float turretFireRate = 2f;

	new protected void Start()
	{
		base.Start();
		fireRate = turretFireRate;
	}

	new protected void Update()
	{
		base.Update();

		if (GameController.instance.paused || !LevelController.instance.levelActive || LevelController.instance.allClear || destroyed)
			return;

		// Shots fly along the turret's down axis, so it turns that axis toward the player.
		Vector2 dir = LevelController.instance.player.transform.position - transform.position;
		transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90.0f);

		if (dir.magnitude <= fireDistance && Time.time >= nextFire)
		{
			nextFire = Time.time + fireRate;
			GameObject shot = Instantiate(cannonShot, cannonMuzzle.transform.position, Quaternion.identity);
			shot.transform.rotation = transform.rotation;
		}
	}
}
