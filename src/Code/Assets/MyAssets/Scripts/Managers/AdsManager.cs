/*
 * Wraps Heyzap's rewarded and interstitial ads. Awake initializes the SDK, sends device info,
 * registers display listeners and prefetches an interstitial. The listeners turn SDK state strings
 * into analytics events and into OnRewardedAdFinished or OnInterstitialAdFinished. They also fetch
 * the next ad after a hide or failure, so one is requested before the following show.
 */
using System;
using Heyzap;
using Integrations.Heyzap;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public event Action<bool> OnRewardedAdFinished;
    public event Action OnInterstitialAdFinished;

    private void Awake()
    {
        InitHeyzap.Init();
        DeviceInfoEvent.SendEvent();

        HZIncentivizedAd.SetDisplayListener(RewardedAdListener);
        HZInterstitialAd.SetDisplayListener(InterstitialAdListener);
        HZInterstitialAd.Fetch();
    }

    public bool IsReadyRewarded(bool fetch)
    {
        // With fetch true a rewarded ad is requested, but the returned value is still the
        // availability checked right after that request.
        if (fetch)
        {
            HZIncentivizedAd.Fetch();
        }

        return HZIncentivizedAd.IsAvailable();
    }

    public bool IsReady()
    {
        return HZInterstitialAd.IsAvailable();
    }

    public void ShowRewardedAd()
    {
        HZIncentivizedAd.Show();
    }

    public void ShowAd()
    {
        HZInterstitialAd.Show();
    }

    private void RewardedAdListener(string state, string tag)
    {
        switch (state)
        {
            case "incentivized_result_complete":
                AnalyticsCustomEvents.RewardedAdShowedEvent();
                // Only a completed view reports true; a skipped or failed ad reports false.
                RewardedAdFinished(true);
                break;
            case "incentivized_result_incomplete":
                AnalyticsCustomEvents.RewardedAdSkippedEvent();
                RewardedAdFinished(false);
                break;
            case "failed":
                AnalyticsCustomEvents.RewardedAdFailedEvent();
                RewardedAdFinished(false);
                HZIncentivizedAd.Fetch();
                break;
            // Hide only refetches; the rewarded result reaches callers through the result states,
            // not when the ad closes.
            case "hide":
                HZIncentivizedAd.Fetch();
                break;
        }
    }

    private void InterstitialAdListener(string state, string tag)
    {
        // A closed and a failed interstitial both count as finished, so code listening for the
        // event continues either way.
        if (state == "hide" || state == "failed")
        {
            if (OnInterstitialAdFinished != null)
            {
                OnInterstitialAdFinished();
            }

            HZInterstitialAd.Fetch();
        }
    }

    private void RewardedAdFinished(bool status)
    {
        if (OnRewardedAdFinished != null)
        {
            OnRewardedAdFinished(status);
        }
    }
}
