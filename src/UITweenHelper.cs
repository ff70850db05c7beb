using UnityEngine;

/// <summary>
/// Holds the HUD tween that slides the speed sliders in and out.
/// </summary>
public class UITweenHelper : MonoBehaviour
{
    public static UITweenHelper Instance;
    public TweenPosition slidersTween;

    void Awake()
    {
        Instance = this;
    }
}
