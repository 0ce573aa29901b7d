// Stand-in for the Unity engine: SceneManager (requests the same load as Application.LoadLevel).
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
}
