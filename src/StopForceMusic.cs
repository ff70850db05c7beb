/*
 * Keeps the menu music and sound objects on in the menu. It silences the music object when an
 * interstitial ad is shown and brings it back on the next click or tap.
 */
using UnityEngine;

public class StopForceMusic : MonoBehaviour
{

    private GameObject cacheMusicPlayer;
    private GameObject cacheSoundsPlayer;

    void Awake()  { AMEvents.Ad.Interstitial.Impression += OnBannerSounds; }

    /// <summary>
    /// Unsubscribing stops the ad event from calling into a destroyed component.
    /// </summary>
    void OnDestroy()  { AMEvents.Ad.Interstitial.Impression -= OnBannerSounds; }

    void Start ()
    {
        cacheMusicPlayer = MusicPlayer.Instance.gameObject;
        cacheSoundsPlayer = MenuMusic.Instance.gameObject;

        if (!cacheMusicPlayer.activeSelf)
        {
            cacheMusicPlayer.SetActive(true);
        }
        if (!cacheSoundsPlayer.activeSelf)
        {
            cacheSoundsPlayer.SetActive(true);
        }

    }

    void OnBannerSounds()
    {
        cacheMusicPlayer.SetActive(false);
    }
   
    void Update ()
    {
        if (Input.GetMouseButtonDown(0) && !cacheMusicPlayer.activeSelf)
        {
                cacheMusicPlayer.SetActive(true);
                // Restarts the child AudioSource after the object is reactivated.
                cacheMusicPlayer.GetComponentInChildren<AudioSource>().Play();
        }
    }
}
