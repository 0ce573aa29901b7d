/*
 * Fire on a game-over house that destroys itself as soon as the panel reports a win.
 */
using UnityEngine;

public class Housefire : MonoBehaviour {
    GameOverPanel gameOverPanel;

    void Start()
    {
        gameOverPanel = GetComponentInParent<GameOverPanel>();
    }

    void Update()
    {
        if (gameOverPanel.win)
        {
            Destroy(this.gameObject);
        }        
    }
}
