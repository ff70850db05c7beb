using UnityEngine;

/// <summary>
/// Holds the menu music's AudioSource; kept across scenes, heard only while music is enabled.
/// </summary>
public class MenuMusic : MonoBehaviour
{
    public static MenuMusic Instance;
    AudioSource source;

    void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        source = GetComponentInChildren<AudioSource>();
    }

    void Update()
    {
        if (!UserSettings.MusicEnabled)
            source.Stop();
        else if (!source.isPlaying)
            source.Play();
    }
}
