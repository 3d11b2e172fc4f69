// Stand-in for the ad network's SDK (what AdsControl calls): a rewarded video that plays for a
// frame and then reports that it was watched to the end, and an interstitial that is only logged.
using System;
using UnityEngine;

namespace Ads
{
    public static class RewardedVideo
    {
        /// <summary>Plays the video; on the next frame onClosed gets true (watched to the end).</summary>
        public static void Show(Action<bool> onClosed)
        {
            Debug.Log("[Ads] rewarded video playing");
            var go = new GameObject("RewardedVideo");
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.AddComponent<Player>().onClosed = onClosed;
        }

        private class Player : MonoBehaviour
        {
            internal Action<bool> onClosed;

            private void Update()
            {
                Destroy(gameObject);
                Debug.Log("[Ads] rewarded video played to the end");
                onClosed(true);
            }
        }
    }

    public static class Interstitial
    {
        public static void Show(int unit) => Debug.Log("[Ads] interstitial " + unit + " shown");
    }
}
