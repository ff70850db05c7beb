using UnityEngine;

/// <summary>
/// Holds the game music's AudioSource; kept across scenes, heard only while music is enabled.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;
    AudioSource source;

    /// <summary>
    /// Claims the single instance; a second copy deletes itself.
    /// </summary>
    protected virtual bool Claim()
    {
        if (Instance)
            return false;
        Instance = this;
        return true;
    }

    void Awake()
    {
        if (!Claim())
        {
            DestroyImmediate(gameObject);
            return;
        }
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
