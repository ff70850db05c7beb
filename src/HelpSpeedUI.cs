using UnityEngine;

/// <summary>
/// Shows the speed help (GameController.SpeedHelp) while visibleHelp and GameController.speedHelp are set.
/// </summary>
public class HelpSpeedUI : MonoBehaviour
{
    public static HelpSpeedUI Instance;
    public bool visibleHelp;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        GameController.Instance.SpeedHelp.alpha = visibleHelp && GameController.Instance.speedHelp ? 1f : 0f;
    }
}
