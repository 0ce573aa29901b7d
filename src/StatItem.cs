/*
 * Holds a label Text and a score Text for another script to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatItem : MonoBehaviour {
	public Text labelText;
	public Text scoreText;
}
