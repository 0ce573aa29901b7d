using UnityEngine;

public class CloseOnEscape : MonoBehaviour {

    /// <summary>
    /// Hides this object while Escape is held.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            this.gameObject.SetActive(false);
        }
    }
}
