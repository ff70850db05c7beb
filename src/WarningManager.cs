using UnityEngine;

/// <summary>
/// Shows a localized warning on the HUD for a while (duration below 0: for defaultDuration).
/// </summary>
public class WarningManager : MonoBehaviour
{
    public static WarningManager Instance;
    public UILabel label;
    public float defaultDuration = 5;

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
        Invoke("Hide", duration >= 0 ? duration : defaultDuration);
    }

    void Hide()
    {
        label.gameObject.SetActive(false);
    }
}
