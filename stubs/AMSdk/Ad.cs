// Stand-in for the maker's ad SDK (not available here): no ad content; it keeps whether ads were
// bought off (in PlayerPrefs), whether the ad cross is shown, and raises the SDK's events, logging each interstitial shown or skipped.
using System;
using UnityEngine;

namespace AMEvents
{
    public static class Ad
    {
        static bool crossShown;

        public static event Action CrossClicked;

        // The game calls it with false while ads are on; nothing tells what the flag means, so any
        // call shows the cross (the ad's own close cross, which offers to buy the ads off).
        public static void EnableCross(bool flag) { crossShown = true; }

        /// <summary>Stand-in only: the player clicks the ad cross (the host's "cross" command).</summary>
        public static void ClickCross()
        {
            if (crossShown && !Banner.IsAdDisabled() && CrossClicked != null) CrossClicked();
        }

        public static class Banner
        {
            public static bool IsAdDisabled() { return PlayerPrefs.GetInt("AMAdDisabled") == 1; }

            public static void DisableAd()
            {
                PlayerPrefs.SetInt("AMAdDisabled", 1);
                PlayerPrefs.Save();
            }
        }

        public static class Interstitial
        {
            public static event Action Impression, Finished, VideoImpression, VideoFinished;

            public static void ShowInterstitial()
            {
                if (Banner.IsAdDisabled())
                {
                    Debug.Log("[Ad] interstitial skipped: ads are off");
                    return;
                }
                Debug.Log("[Ad] interstitial shown");
                if (Impression != null) Impression();
                if (Finished != null) Finished();
            }
        }
    }
}
