// Stand-ins for the ad services (Heyzap, the global ad manager, interstitials), sharing one state:
// nothing is shown, each show is logged.
using System;
using UnityEngine;

public class HeyzapHandler
{
    public static readonly HeyzapHandler Instance = new HeyzapHandler();
    internal bool hasVideo;
    public event Action<string> OnRewardedVideoAdResultComplete;

    public void PreloadRewardedVideoAd() { hasVideo = true; }

    public void ShowRewardedVideoAds()
    {
        if (!hasVideo) return;
        hasVideo = false;
        Debug.Log("Rewarded video shown");
        OnRewardedVideoAdResultComplete?.Invoke("completed");
    }
}

public class GlobalAdManager
{
    public bool hasVideo(string placement) { return HeyzapHandler.Instance.hasVideo; }
}

public class AdsHandler
{
    public static readonly AdsHandler Instance = new AdsHandler();
    public void LoadAd() { Debug.Log("Interstitial loaded"); }
}
