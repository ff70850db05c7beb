using UnityEngine;

/// <summary>
/// Holds the game music's AudioSource; kept across scenes, heard only while music is enabled.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;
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
