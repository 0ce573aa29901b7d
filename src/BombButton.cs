/*
 * Forwards a button press to the bomb action of the current level's player.
 */
using UnityEngine;

public class BombButton : MonoBehaviour {

	
	public void Bomb()
	{

        LevelController.instance.player.Bomb();
	}
}
