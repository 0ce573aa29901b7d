/*
 * Drives the player's ship each frame: it reads input, fires lasers and bombs on cooldowns, steers
 * sideways, accelerates and moves forward, and places an aiming reticle ahead of the ship. Speeds,
 * fire delays, bomb lifetime, hit points and which upgrade visuals show are all recomputed by
 * CheckUpgrades from the current level number and the upgrade choice strings held on
 * GameController. Because of this, every upgrade setter and RestartShip call it after changing
 * state. shipActive gates steering, acceleration and firing; collisions, BlowUp and WarpOut clear
 * it, and RestartShip sets it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Player : MonoBehaviour {

	public GameObject reticle;

	public GameObject gunMuzzle1;
	public GameObject gunMuzzle2;
	
	public GameObject laserBolt;
	public GameObject laserBolt2;

	public GameObject lightningBomb;

	public GameObject rearShield;

	public float speedH;
	public float speedV;

	float baseSpeed;
	float levelSpeedFactor;
	float fireRate;
	float nextFire;
	float bombFireRate;
	float bombNextFire;
	float bombLifetime;
	float minSpeed;
	public float maxSpeed;
	float shipAccel;

	Animator animator;
	Collider2D mycollider;

	public bool shipActive = false;
	public bool destroyed = false;

	public int magnator = 0;
	public int hp;

	public List<DebrisManagerH> debrisManagers;

	public GameObject upgradeLasers;
	public GameObject upgradeThrusters;
	public GameObject upgradeBombGenerator;
	Animator upgradeLasersAnimator;
	Animator upgradeThrustersAnimator;

	public void RegisterField(DebrisManagerH newField) {
		debrisManagers.Add(newField);
	}

	public float actionTimeTracker;
	public bool actionTracking = false;

	public bool achSpeedTrackingCheck;

	void Awake () {
		animator = GetComponent<Animator>();
		mycollider = GetComponent<Collider2D>();
		upgradeLasersAnimator = upgradeLasers.GetComponent<Animator>();
		upgradeThrustersAnimator = upgradeThrusters.GetComponent<Animator>();
	}

	void Start() {
		CheckUpgrades();
	}
	/// <summary>
	/// While paused nothing moves. When the level is inactive, only the animation speed is zeroed.
	/// </summary>
	void Update () {
		if (GameController.instance.paused) {
			return;
		}

		if (!LevelController.instance.levelActive) {
			animator.SetFloat("speed", 0.0f);
			return;
		}

		float hAxis = Input.GetAxisRaw("Horizontal");
		float vAxis = Input.GetAxisRaw("Vertical");

		if (Input.GetButton("Fire1")) {
			// A mouse-driven Fire1 is ignored while the pointer is over a UI element, so clicking
			// buttons does not shoot. Fire1 from any other source always fires.
			if (Input.GetMouseButton(0)) {
				if (!EventSystem.current.IsPointerOverGameObject()) {
					Fire ();
				}
			}
			else {
				Fire ();
			}
		}

		if (Input.GetAxis ("RightTrigger") > 0) {
			Fire ();
		}

		if (Input.GetButton("Fire2") || Input.GetButton("Fire3") || Input.GetAxis("LeftTrigger") > 0) {
			Bomb ();
		}

		Move(hAxis);
		Accelerate (vAxis);
		MoveReticle();
		MoveForward();


		// Maps speedV into the range from minSpeed to maxSpeed, plus 0.01. With min 2, max 6 and
		// speed 4, this gives 0.5 + 0.01 = 0.51.
		float animSpeed = (speedV - minSpeed) / (maxSpeed - minSpeed) + 0.01f;
		animator.SetFloat("speed", animSpeed);

		// Once the explosion animation reaches its finished state, the level ends. destroyed stops
		// this from firing again on later frames.
		if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("explosion_finished") && !destroyed && !shipActive) {
			destroyed = true;
			LevelController.instance.LevelEnd ();
			transform.position = Vector2.zero;
		}
	}

	void MoveReticle() {
		Vector2 moveVector = transform.position;
		// Puts the reticle where a bomb would land. With speedV 4, bombBaseSpeed 6 and
		// bombLifetime 0.5, the reticle sits (4 + 6) × 0.5 × 1.75 = 8.75 units above the ship.
		moveVector.y += (speedV + LevelController.instance.bombBaseSpeed) * bombLifetime * 1.75f;
		reticle.transform.position = moveVector;
	}

	void ZeroReticle() {
		reticle.transform.position = Vector2.zero;
	}

	public void Accelerate(float inputV) {
		if (!shipActive) {
			return;
		}
		// Acceleration grows with the level. At level 10 the factor is 1.1, so a shipAccel of 2.5
		// gives 2.75 per second at full stick.
		float actSpeedAccel = shipAccel * levelSpeedFactor;
		float vectorAccel = actSpeedAccel * inputV * Time.deltaTime;
		speedV = Mathf.Clamp(speedV + vectorAccel, minSpeed, maxSpeed);
		foreach (DebrisManagerH dm in debrisManagers) {
			// Debris managers get speed as a fraction of maxSpeed, not the raw value.
			dm.SpeedV(speedV / maxSpeed);
		}
	}

	/// <summary>
	/// Not gated by shipActive, so a destroyed or warped ship keeps drifting at its last speedV.
	/// StopAndBlowUp slows this drift to 0.3.
	/// </summary>
	void MoveForward() {
		float thisMagnatorFactor = 1.0f;
		// An active magnator count scales both forward and sideways movement.
		if (magnator > 0) {
			thisMagnatorFactor = LevelController.instance.magnatorEffectFactor;
		}
		Vector3 moveVector = Vector3.up * speedV * Time.deltaTime * thisMagnatorFactor;
		transform.position += moveVector;
	}

	public void Move(float inputH) {
		if (!shipActive) {
			return;
		}

		float thisMagnatorFactor = 1.0f;
		if (magnator > 0) {
			thisMagnatorFactor = LevelController.instance.magnatorEffectFactor;
		}

		Vector3 moveVector = new Vector3 (inputH, 0f, 0f);
		// Normalizing makes any nonzero input move at full speedH. A zero input stays zero.
		moveVector = moveVector.normalized * speedH * Time.deltaTime * thisMagnatorFactor;
		transform.position += moveVector;

		if (upgradeThrusters.activeSelf) {
			upgradeThrustersAnimator.SetFloat("horiz", inputH);
		}
	}

	public void Fire() {
		// nextFire is an absolute time. Each accepted shot spawns one bolt at each muzzle.
		if (Time.time < nextFire || !shipActive) {
			return;
		}

		StatsTracker.instance.RecordStat("Laser");
		LevelController.instance.shotsFired++;

		nextFire = Time.time + fireRate;

		// Piercing bolts need level 25 and the pierce choice. The level-7 choice is not checked
		// here.
		if (GameController.instance.currentLevel >= 25 && GameController.instance.upgrade25type == "pierce") {
			Instantiate (laserBolt2, gunMuzzle1.transform.position, Quaternion.identity);
			Instantiate (laserBolt2, gunMuzzle2.transform.position, Quaternion.identity);
		}
		else {
			Instantiate (laserBolt, gunMuzzle1.transform.position, Quaternion.identity);
			Instantiate (laserBolt, gunMuzzle2.transform.position, Quaternion.identity);
		}

		if (upgradeLasers.activeSelf) {
			upgradeLasersAnimator.SetTrigger("fire");
		}
	}

	public void Bomb() {
		// Same cooldown pattern as Fire, using bombFireRate.
		if (Time.time < bombNextFire || !shipActive) {
			return;
		}

		StatsTracker.instance.RecordStat("Bomb");
		LevelController.instance.bombsFired++;

		bombNextFire = Time.time + bombFireRate;
		Instantiate (lightningBomb, transform.position, Quaternion.identity);
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The ship's own projectiles never hurt it.
		if (other.tag == "LaserBolt" || other.tag == "LightningBomb" || other.tag == "PiercingLaserBolt") {
			return;
		}

		else if (other.tag == "EnemyShot" || other.tag == "EnemyFighter" || other.tag == "explosion2" || other.tag == "explosion3" || other.tag == "explosion4") {
			// With 1 hp a hit is fatal. With 2 hp it shimmers, and a coroutine drops hp to 1 three
			// seconds later. Another hit before then only shimmers again. Other hp values ignore
			// the hit.
			if (hp == 1) {
				BlowUp();
			}
			else if (hp == 2) {
				animator.SetTrigger("shimmer");
				StartCoroutine(DelayTakedownShield());
			}
		}

		else if (other.tag == "Shield" || other.tag == "Blockade" || other.tag == "DeathBeam") {
			// These hazards destroy the ship whatever its hp.
			StopAndBlowUp();
		}

		else if (other.tag == "LevelEnd") {
			// Reaching the level end counts as recovering the fighter and closes the run.
			transform.position = Vector2.zero;
			StatsTracker.instance.RecordStat("FighterRecovered");
			StatsTracker.instance.RegisterRunEnd();
			LevelController.instance.LevelEnd();
		}
	}

	IEnumerator DelayTakedownShield() {
		yield return new WaitForSeconds(3f);
		hp = 1;
	}

	void StopAndBlowUp() {
		speedV = 0.3f;
		BlowUp();
	}

	public void BlowUp() {
		rearShield.SetActive(false);
		// Disabling the collider stops further trigger hits. Lives drop only once because
		// shipActive is cleared right after.
		mycollider.enabled = false;

		if (shipActive) {
			animator.SetTrigger("explode");
			shipActive = false;
			LevelController.instance.playerLives--;
			StatsTracker.instance.RecordStat("FighterLost");
			CameraFollower.instance.Shudder(0.6f);
		}
	}

	public void WarpOut() {
		rearShield.SetActive(false);

		// The warp animation plays only if the ship was active. The collider stays enabled.
		if (shipActive) {
			animator.SetTrigger("warp");
		}
		shipActive = false;
	}

	public void RestartShip() {
		magnator = 0;
		transform.position = Vector2.zero;
		CameraFollower.instance.Reset ();
		shipActive = true;
		mycollider.enabled = true;
		destroyed = false;
		// CheckUpgrades restores hp, speeds and upgrade visuals before the reset animation plays.
		CheckUpgrades();
		ZeroReticle();
		animator.SetTrigger("reset");
	}

	void CheckUpgrades() {
		// The level factor is 1 + 0.01 × level; level 20 gives 1.2. Forward speed restarts at base
		// speed times this factor.
		levelSpeedFactor = 1.0f + 0.01f * GameController.instance.currentLevel;
		speedV = LevelController.instance.baseSpeedV * levelSpeedFactor;

		// Thrusters 
		if (GameController.instance.currentLevel >= 7 && GameController.instance.upgrade7type == "speed") {
			speedH = LevelController.instance.baseSpeedH * 1.3f * levelSpeedFactor;
			upgradeThrusters.SetActive (true);
		}
		else {
			speedH = LevelController.instance.baseSpeedH * levelSpeedFactor;
			upgradeThrusters.SetActive (false);
		}

		// Lasers
		if (GameController.instance.currentLevel >= 7 && GameController.instance.upgrade7type == "laser") {
			// fireRate is the delay between shots, so dividing by the factor fires faster. With
			// laserFireRate 0.25 at level 10 and the laser upgrade: 0.25 × 0.8 / 1.1 ≈ 0.18
			// seconds.
			fireRate = LevelController.instance.laserFireRate * 0.8f / levelSpeedFactor;
			upgradeLasers.SetActive (true);
		} else {
			fireRate = LevelController.instance.laserFireRate / levelSpeedFactor;
			upgradeLasers.SetActive (false);
		}


		// Bombs
		// Bomb Range
		if (GameController.instance.currentLevel >= 13 && GameController.instance.upgrade13type == "range") {
			bombLifetime = LevelController.instance.bombLifetime * 1.25f;
		}
		else {
			bombLifetime = LevelController.instance.bombLifetime;
		}

		// Bomb Generator
		if (GameController.instance.currentLevel >= 13) {
			upgradeBombGenerator.SetActive(true);
		}
		else {
			upgradeBombGenerator.SetActive(false);
		}

		// Defense
		if (GameController.instance.currentLevel >= 19 && GameController.instance.upgrade19type == "defense") {
			hp = 2;
		}
		else {
			hp = 1;
		}

		// Rear 
		if (GameController.instance.currentLevel >= 19 && GameController.instance.upgrade19type == "rear") {
			rearShield.SetActive(true);
		}
		else {
			rearShield.SetActive(false);
		}

		// Accel
		if (GameController.instance.currentLevel >= 25 && GameController.instance.upgrade25type == "accel" && GameController.instance.upgrade7type == "speed") {
			shipAccel = 3.5f;
		}
		else {
			shipAccel = 2.5f;
		}

		// Cruise
		if (GameController.instance.currentLevel >= 25 && GameController.instance.upgrade25type == "cruise" && GameController.instance.upgrade7type == "speed") {
			minSpeed = LevelController.instance.minSpeedV * levelSpeedFactor * 0.75f;
		} else {
			minSpeed = LevelController.instance.minSpeedV * levelSpeedFactor;
		}

		// Laser Range
		if (GameController.instance.currentLevel >= 25 && GameController.instance.upgrade25type == "range" && GameController.instance.upgrade7type == "laser") {
			// Writes laser lifetime onto LevelController, shared state outside this ship. Range
			// and pierce change it only when the level-7 choice was laser.
			LevelController.instance.laserLifetime = GameController.instance.baseLaserLifetime * 1.2f;
		}
		else if (GameController.instance.currentLevel >= 25 && GameController.instance.upgrade25type == "pierce" && GameController.instance.upgrade7type == "laser") {
			LevelController.instance.laserLifetime = GameController.instance.baseLaserLifetime * 0.7f;
		}
		else {
			LevelController.instance.laserLifetime = GameController.instance.baseLaserLifetime;
		}

		// Unlike the laser delay, the bomb delay is multiplied by the factor, so it grows with the
		// level. The new maxSpeed takes effect as a clamp on the next Accelerate.
		bombFireRate = LevelController.instance.bombFireRate * levelSpeedFactor;
		maxSpeed = LevelController.instance.maxSpeedV * levelSpeedFactor;
	}

	public void Upgrade7Speed() {
		// Each setter stores its choice on GameController, then recomputes all stats at once.
		GameController.instance.upgrade7type = "speed";
		CheckUpgrades();
	}

	public void Upgrade7Laser() {
		GameController.instance.upgrade7type = "laser";
		CheckUpgrades();
	}

	public void Upgrade13Size() {
		GameController.instance.upgrade13type = "size";
		CheckUpgrades();
	}

	public void Upgrade13Range() {
		GameController.instance.upgrade13type = "range";
		CheckUpgrades();
	}

	public void Upgrade19Defense() {
		GameController.instance.upgrade19type = "defense";
		CheckUpgrades();
	}

	public void Upgrade19Rear() {
		GameController.instance.upgrade19type = "rear";
		CheckUpgrades();
	}

	public void Upgrade25Accel() {
		GameController.instance.upgrade25type = "accel";
		CheckUpgrades();
	}

	public void Upgrade25Cruise() {
		GameController.instance.upgrade25type = "cruise";
		CheckUpgrades();
	}

	public void Upgrade25Pierce() {
		GameController.instance.upgrade25type = "pierce";
		CheckUpgrades();
	}

	public void Upgrade25Range() {
		GameController.instance.upgrade25type = "range";
		CheckUpgrades();
	}

	/// <summary>
	/// Starts per-run tracking: resets the action timer, sets both flags, and zeroes the two
	/// StatsTracker counters.
	/// </summary>
	public void RegisterStartAction() {
		actionTimeTracker = 0.0f;
		actionTracking = true;
		achSpeedTrackingCheck = true;
		StatsTracker.instance.awardOneLevelTargets = 0;
		StatsTracker.instance.awardTwoEngines = 0;
	}
}
