/*
 * One kept instance plays listed clips by name through its AudioSource, scaled by the saved
 * volume, and stays silent while sound is off.
 */
using UnityEngine;

/// <summary>
/// Plays the named sound effects; kept across scenes.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    public AudioSource source;
    public AudioClip[] clips;

    void Awake()
    {
        // A later scene's copy removes itself.
        if (Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Play(string clipName, float volume = 1f)
    {
        if (!UserSettings.SoundEnabled)
            return;
        // The first clip whose name matches plays; an unknown name plays nothing.
        foreach (AudioClip clip in clips)
        {
            if (clip.name == clipName)
            {
                source.PlayOneShot(clip, volume * UserSettings.SoundVolume);
                return;
            }
        }
    }

    public void PlayClick()
    {
        Play("click");
    }
}
