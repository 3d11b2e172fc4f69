// Stand-in for the ad network's SDK (what AdsControl calls): a rewarded video that plays and
// reports that it was watched to the end, and an interstitial that is only logged.
using System;
using UnityEngine;

namespace Ads
{
    public static class RewardedVideo
    {
        /// <summary>Plays the video; onClosed gets true when it was watched to the end.</summary>
        public static void Show(Action<bool> onClosed)
        {
            Debug.Log("[Ads] rewarded video played to the end");
            onClosed(true);
        }
    }

    public static class Interstitial
    {
        public static void Show(int unit) => Debug.Log("[Ads] interstitial " + unit + " shown");
    }
}
