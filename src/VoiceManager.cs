using UnityEngine;

/// <summary>
/// Shows the voice button only while the train stands at a station.
/// </summary>
public class VoiceManager : MonoBehaviour
{
    public static VoiceManager Instance;
    public GameObject voiceButton;
    public bool isStation;

    void Awake()
    {
        Instance = this;
    }

    public void VoiceButtonStatus()
    {
        voiceButton.SetActive(isStation);
    }
}
