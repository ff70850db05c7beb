using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized strings from Resources/localization (key;english;russian a line), in Russian on a
/// Russian system and in English elsewhere; null for an unknown key.
/// </summary>
public static class Localizator
{
    static Dictionary<string, string> strings;

    public static string GetString(string key)
    {
        if (strings == null)
        {
            strings = new Dictionary<string, string>();
            int column = Application.systemLanguage == SystemLanguage.Russian ? 2 : 1;
            foreach (string line in Resources.Load<TextAsset>("localization").text.Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(';');
                if (parts.Length > column)
                    strings[parts[0]] = parts[column];
            }
        }
        string result;
        strings.TryGetValue(key, out result);
        return result;
    }
}
