/*
 * Drives the loading bar and splash screen while CustomLevelLoader loads a scene in the
 * background. The bar creeps forward on its own. Scene activation is allowed once the fill passes
 * 0.9 and startWindow is false. startWindow is cleared by a 15-second timer, or at Start when
 * banner ads are disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadProgressBar : MonoBehaviour
{
    public Image loadIm;

    public GameObject startScreen;
    /// <summary>
    /// Static, so all instances share it and a value set by the timer is seen by every bar.
    /// </summary>
    public static bool startWindow = true;
    bool isAndroidPlatform;
    private void Awake()
    {
        Invoke("off", 15);
    }

    void off()
    {
        startWindow = false;
    }

    void Start()
    {
        if (AMEvents.Ad.Banner.IsAdDisabled())
        {
            startScreen.SetActive(false);
            startWindow = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (AMEvents.Ad.Banner.IsAdDisabled())
        {
            startScreen.SetActive(false);

        }
        else
        {
            // With ads enabled, the splash follows startWindow each frame, so it disappears when
            // the timer clears the flag.
            startScreen.SetActive(startWindow);
        }


        if (loadIm.fillAmount > 0.9f && startWindow == false)
        {
            CustomLevelLoader.Instance.levelAsync.allowSceneActivation = true;
        }
        else
        {
            // Adds 0.1 per second of smoothed frame time, so an empty bar passes 0.9 after about
            // nine seconds.
            loadIm.fillAmount += Time.smoothDeltaTime * 0.1f;
        }


        // A background load held from activation reports progress of 0.9, so from there the bar
        // shows the loader's real value instead of its own creep.
        if (CustomLevelLoader.Progress >= 0.9 && CustomLevelLoader.Progress <= 1d)
        {
            loadIm.fillAmount = CustomLevelLoader.Progress;
        }
    }
}
