/*
 * Plays the door open and close clips as one-shots on one AudioSource at the user's sound volume,
 * and plays nothing while sound is disabled; Instance holds the last copy to wake.
 */
using UnityEngine;

/// <summary>
/// The sounds of the train doors opening and closing.
/// </summary>
public class DoorsSound : MonoBehaviour
{
    public static DoorsSound Instance;
    public AudioSource source;
    public AudioClip openClip;
    public AudioClip closeClip;

    void Awake()
    {
        Instance = this;
    }

    public void PlayOpen()
    {
        Play(openClip);
    }

    public void PlayClose()
    {
        Play(closeClip);
    }

    void Play(AudioClip clip)
    {
        if (UserSettings.SoundEnabled)
            source.PlayOneShot(clip, UserSettings.SoundVolume);
    }
}
