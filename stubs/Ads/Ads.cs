// Stand-in for the ad SDK and its wrappers (Fentaza.Ads, TTController, AdsManager,
// KadosakuManager): no ad is ever ready, so the game takes its "not ready" path. Asking to show one
// anyway logs it and reports that nothing was shown.
using System;
using UnityEngine;

namespace Fentaza.Ads
{
    public static class TTAds
    {
        public static class Video
        {
            public static bool IsVideoReady { get { return false; } }
        }

        public static class RewardedVideo
        {
            public static bool IsRewardedVideoReady { get { return false; } }
        }
    }
}

public static class TTController
{
    public static bool IsInit { get { return false; } }
}

public enum AnalyticsMatchType { officialMatch, exhibitionMatch }

public class AdsManager
{
    public static readonly AdsManager instance = new AdsManager();

    public void ReInit() { Debug.Log("Ads: re-initialised, no ad ready"); }

    /// <summary>No ad to show: logs it and calls the failure callback.</summary>
    public void ShowRewardedVideo(AdsPlace place, Action onRewarded, Action onSkipped, Action onFailed)
    {
        Debug.Log("Ads: no rewarded video to show");
        onFailed?.Invoke();
    }

    /// <summary>No ad to show: logs it and calls the failure callback.</summary>
    public void ShowVideoAds(Action onFinished, Action onSkipped, Action onFailed)
    {
        Debug.Log("Ads: no video to show");
        onFailed?.Invoke();
    }
}

public class KadosakuManager
{
    public static readonly KadosakuManager Instance = new KadosakuManager();

    public bool isKSReady { get { return false; } }
    public bool isExhibitionRewardAvailable { get { return false; } }

    /// <summary>No reward to show: logs it and goes on.</summary>
    public void ShowKadosakuReward(AnalyticsMatchType matchType, Action onClosed)
    {
        Debug.Log("Ads: no reward to show");
        onClosed?.Invoke();
    }

    public void ShowExhibitionKadosakuReward(Action onClosed) { ShowKadosakuReward(AnalyticsMatchType.exhibitionMatch, onClosed); }
}

/// <summary>Where in the game an ad is shown.</summary>
public enum AdsPlace { MAIN_MENU_BOOSTER }
