// Stand-in for the game's ad service: no ad is ever shown, and a rewarded video counts as watched.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public bool exitAds;

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial()
    {
        // The exit dialog quits once its interstitial is over.
        if (exitAds)
            Application.Quit();
    }

    public void ShowRewardedVideo(Action onWatched)
    {
        onWatched();
    }
}
