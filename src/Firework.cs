/*
 * Random-colored firework that destroys itself once its animation reaches explosion_finished or
 * the game-over panel reports a loss.
 */
using UnityEngine;

public class Firework : MonoBehaviour {

    public Animator animator;
    public GameOverPanel gameOverPanel;

    void Awake()
    {
        animator = GetComponent<Animator>();
        GetComponent<UnityEngine.UI.Image>().color = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), 1.0f);
    }

    void Start()
    {
        // Found in Start because the house sets the parent after Instantiate, when Awake has
        // already run.
        gameOverPanel = GetComponentInParent<GameOverPanel>();
    }

    void Update()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("explosion_finished") || gameOverPanel.lose)
        {
            Destroy(this.gameObject);
        }
    }
}
