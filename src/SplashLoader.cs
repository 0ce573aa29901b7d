/*
 * Splash screen that starts loading the Action scene in the background and holds back its
 * activation until the splash animator reaches the state named New State or the player presses
 * Escape or Pause. It also applies the saved resolution preset through a static method that sets
 * the screen mode and the canvas reference resolution together.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashLoader : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    Animator animator;

    bool finish;
    bool loading;

    AsyncOperation async;

    void Start()
    {
        async = Application.LoadLevelAsync("Action");
        // With activation held, the scene loads but does not replace the splash until Update sets
        // allowSceneActivation to true.
        async.allowSceneActivation = false;

        animator = GetComponent<Animator>();
        SetResolution();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) || Input.GetButtonDown("Pause"))
        {
            async.allowSceneActivation = true;
        }

        // Once the animator is in the state named New State, the loaded scene is allowed to
        // replace the splash.
        if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("New State"))
        {
            async.allowSceneActivation = true;
        }
    }

    public void SetResolution()
    {
        SetResolution(canvasScaler);
    }

    /// <summary>
    /// Shared with GameController, which applies the same presets to the game canvas.
    /// </summary>
    public static void SetResolution(CanvasScaler canvasScaler)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved preference no preset
        // matches: no resolution is set, and only the windowed branch still sets the reference
        // resolution.
        int num = PlayerPrefs.GetInt("resolution");
        int fullscreenInt = PlayerPrefs.GetInt("fullscreen");
        if (fullscreenInt == 0)
        {
            // Windowed presets 1 to 7 are portrait, growing by 75 x 128 per step from 450 x 768,
            // and all keep the 600 x 1024 layout reference.
            if (num == 1)
            {
                Screen.SetResolution(450, 768, false);
            }
            if (num == 2)
            {
                Screen.SetResolution(525, 896, false);
            }
            if (num == 3)
            {
                Screen.SetResolution(600, 1024, false);
            }
            if (num == 4)
            {
                Screen.SetResolution(675, 1152, false);
            }
            if (num == 5)
            {
                Screen.SetResolution(750, 1280, false);
            }
            if (num == 6)
            {
                Screen.SetResolution(825, 1408, false);
            }
            if (num == 7)
            {
                Screen.SetResolution(900, 1536, false);
            }

            canvasScaler.referenceResolution = new Vector2(600, 1024);
        }
        else
        {
            // Fullscreen presets 1 to 8 pair each resolution with a reference of matching aspect:
            // 1638 x 1024 is 1.6 for 16:10 screens such as 1280 x 800, and 1820 x 1024 is about
            // 1.78 for 16:9 screens such as 1920 x 1080.
            if (num == 1)
            {
                Screen.SetResolution(1280, 800, true);
                canvasScaler.referenceResolution = new Vector2(1638, 1024);
            }
            if (num == 2)
            {
                Screen.SetResolution(1366, 768, true);
                canvasScaler.referenceResolution = new Vector2(1820, 1024);
            }
            if (num == 3)
            {
                Screen.SetResolution(1440, 900, true);
                canvasScaler.referenceResolution = new Vector2(1638, 1024);
            }
            if (num == 4)
            {
                Screen.SetResolution(1600, 900, true);
                canvasScaler.referenceResolution = new Vector2(1820, 1024);
            }
            if (num == 5)
            {
                Screen.SetResolution(1920, 1080, true);
                canvasScaler.referenceResolution = new Vector2(1820, 1024);
            }
            if (num == 6)
            {
                Screen.SetResolution(1920, 1200, true);
                canvasScaler.referenceResolution = new Vector2(1638, 1024);
            }
            if (num == 7)
            {
                Screen.SetResolution(2560, 1440, true);
                canvasScaler.referenceResolution = new Vector2(1820, 1024);
            }
            if (num == 8)
            {
                Screen.SetResolution(2560, 1600, true);
                canvasScaler.referenceResolution = new Vector2(1638, 1024);
            }
        }
    }
}
