using UnityEngine;

/// <summary>
/// Shows a localized warning on the HUD, for a while or (duration below 0) until the next one.
/// </summary>
public class WarningManager : MonoBehaviour
{
    public static WarningManager Instance;
    public UILabel label;

    void Awake()
    {
        Instance = this;
    }

    public void ShowWarning(string key, bool playSound, float duration)
    {
        CancelInvoke("Hide");
        label.text = Localizator.GetString(key);
        label.gameObject.SetActive(true);
        if (playSound)
            SoundPlayer.Instance.Play("indicators");
        if (duration >= 0)
            Invoke("Hide", duration);
    }

    void Hide()
    {
        label.gameObject.SetActive(false);
    }
}
