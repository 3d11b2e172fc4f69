/*
 * Ads for the whole run. ShowReward plays a rewarded video and calls onRewarded when it was
 * watched to the end, onOther otherwise; ShowAdUnit shows an interstitial unless ads were removed.
 */
using System;
using UnityEngine;

public class AdsControl : MonoBehaviour
{
    public static AdsControl Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowReward(Action onRewarded, Action onOther = null)
    {
        Ads.RewardedVideo.Show(completed =>
        {
            if (completed)
            {
                onRewarded();
            }
            else if (onOther != null)
            {
                onOther();
            }
        });
    }

    public void ShowAdUnit(int index)
    {
        if (PlayerPrefs.GetInt("remove_ads") == 1)
        {
            return;
        }
        Ads.Interstitial.Show(index);
    }
}
