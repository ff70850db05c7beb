// Stand-in for the maker's ad SDK (not available here): no ad content; it keeps whether ads were
// bought off (in PlayerPrefs), whether the ad cross is shown, and raises the SDK's events.
using System;
using UnityEngine;

namespace AMEvents
{
    public static class Ad
    {
        static bool crossShown;

        public static event Action CrossClicked;

        public static void EnableCross(bool show) { crossShown = show; }

        /// <summary>Stand-in only: the player clicks the ad cross (the host's "cross" command).</summary>
        public static void ClickCross()
        {
            if (crossShown && CrossClicked != null) CrossClicked();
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
                if (Banner.IsAdDisabled()) return;
                if (Impression != null) Impression();
                if (Finished != null) Finished();
            }
        }
    }
}
