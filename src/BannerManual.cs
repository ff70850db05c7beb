using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手动打开广告按钮：点击后显示插屏广告，广告出现或结束时暂停游戏并隐藏按钮图片
/// </summary>
public class BannerManual : MonoBehaviour
{
    bool watchAd;
    public Image[] img;
    /// <summary>
    /// Hooks OnCross to the four interstitial impression and finish events, and OnDisable removes
    /// the same four, so a disabled object stops reacting to ads.
    /// </summary>
    private void OnEnable()
    {
        AMEvents.Ad.Interstitial.VideoImpression += OnCross;
        AMEvents.Ad.Interstitial.Impression += OnCross;
        AMEvents.Ad.Interstitial.VideoFinished += OnCross;
        AMEvents.Ad.Interstitial.Finished += OnCross;
    }

    private void OnDisable()
    {
        AMEvents.Ad.Interstitial.VideoImpression -= OnCross;
        AMEvents.Ad.Interstitial.Impression -= OnCross;
        AMEvents.Ad.Interstitial.VideoFinished -= OnCross;
        AMEvents.Ad.Interstitial.Finished -= OnCross;
    }


    /// <summary>
    /// Requests an interstitial, but only when the banner check reports that ads are not disabled.
    /// </summary>
    public void ShowBanner()
    {
        if (!AMEvents.Ad.Banner.IsAdDisabled())
        {
            AMEvents.Ad.Interstitial.ShowInterstitial();
        }
    }

    /// <summary>
    /// Fires on both impression and finish events, so it can run more than once per ad; it pauses
    /// the game only when the game is not finished, and it hides every image each time.
    /// </summary>
    public void OnCross()
    {
        if(!GameController.Instance.FinishStatus)
        NGameMenu.Instance.OnPauseButton_Click();
        foreach (var a in img) { a.enabled = false; }
    }


}
