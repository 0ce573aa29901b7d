using UnityEngine;

/// <summary>
/// Shared counters that its parts change in their Start and on destruction.
/// </summary>
public class MotherShip : MonoBehaviour {

	public int shipDistance;
	public int shipMass;
	public int shipComponentCount;
	public int shipEngineCount;
	public int shipMaxComponentCount;
	public bool deathCannonExists;
	public bool nightMode;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
