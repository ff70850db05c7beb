using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene through the "loading" scene, which loads the target in the background and holds
/// its activation until LoadProgressBar lets it in. With no target it goes on to "menu".
/// </summary>
public class CustomLevelLoader : MonoBehaviour
{
    public static CustomLevelLoader Instance;
    public AsyncOperation levelAsync;
    static string targetScene;

    // The load's progress on a 0..1 scale: a held load stops at 0.9, which reads as 1.
    public static float Progress
    {
        get { return Mathf.Clamp01(Instance.levelAsync.progress / 0.9f); }
    }

    public static void LoadLevel(string sceneName)
    {
        targetScene = sceneName;
        SceneManager.LoadScene("loading");
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        levelAsync = SceneManager.LoadSceneAsync(targetScene ?? "menu");
        targetScene = null;
        levelAsync.allowSceneActivation = false;
    }
}
