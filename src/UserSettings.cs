/*
 * Each read goes to PlayerPrefs; unset keys mean full volume and both sound and music on.
 */
using UnityEngine;

/// <summary>
/// Sound and music settings, kept in PlayerPrefs.
/// </summary>
public static class UserSettings
{
    public static float SoundVolume
    {
        get { return PlayerPrefs.GetFloat("soundVolume", 1f); }
    }

    public static bool SoundEnabled
    {
        get { return PlayerPrefs.GetInt("soundEnabled", 1) == 1; }
    }

    public static bool MusicEnabled
    {
        get { return PlayerPrefs.GetInt("musicEnabled", 1) == 1; }
    }

    public static void SetMusicEnabled(bool enabled)
    {
        // Stored as 1 or 0 for the == 1 test above, then saved at once.
        PlayerPrefs.SetInt("musicEnabled", enabled ? 1 : 0);
        PlayerPrefs.Save();
    }
}
