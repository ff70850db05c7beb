/*
 * The in-game counterpart. It turns off the music and sound objects when an interstitial ad is
 * shown and on every frame while the game is paused, and it turns both back on once the game
 * returns to InGame.
 */
using UnityEngine;

public class StopForceMusicGame : MonoBehaviour
{
    private GameObject cacheMusic;
	private GameObject cacheSounds;
   
    void Awake()
    {
        cacheMusic = MusicPlayer.Instance.gameObject;
        cacheSounds = MenuMusic.Instance.gameObject;

        AMEvents.Ad.Interstitial.Impression += OnBannerSoundsGame;

    }

    void OnDestroy()
    {
        AMEvents.Ad.Interstitial.Impression -= OnBannerSoundsGame;
    }

    void Update()
    {
        // Re-enables them only when both are off, because this component always disables them
        // together.
        if ((!cacheMusic.activeSelf && !cacheSounds.activeSelf) && NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame)
        {
            cacheMusic.SetActive(true);
			cacheSounds.SetActive(true);
        }
		 if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause)
        {
            OnBannerSoundsGame();
        }
    }

	void OnBannerSoundsGame()
    {
        cacheMusic.SetActive(false);
		cacheSounds.SetActive(false);
    }

	
}
