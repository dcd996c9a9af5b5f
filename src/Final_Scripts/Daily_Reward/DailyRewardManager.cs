/*
 * Builds today's daily reward from the streak index kept by DailyRewardRepository, pays it out as
 * coins and consumables, and offers an ad that pays the same reward again. Start creates the
 * reward object only when a reward is available, and shows or hides the daily UI to match.
 * Collecting pays the reward, then saves the collection, then logs it. ShowAd hooks a one-shot
 * handler on the ads manager; that handler pays out and reports the result back to DailyUI.
 */
using UnityEngine;

public class DailyRewardManager : MonoBehaviour
{
    public GameObject DailyUiObject;

    public ConsumablesManagerForStartMenu ConsumablesManagerForStartMenu;
    public CoinsRepository CoinsRepository;
    public CollectedCoinsCount CollectedCoinsCount;

    private DailyRewardRepository _dailyRewarRepository;
    public DailyRewardObject DailyRewardObject { get; private set; }
    public AdsManager AdsManager;
    private DailyUI _dailyUi;
    
    private void Start()
    {
        _dailyRewarRepository = GetComponent<DailyRewardRepository>();
        _dailyUi = DailyUiObject.GetComponent<DailyUI>();

        if (_dailyRewarRepository.IsRewardAvailable)
        {
            GenerateDailyRewardObject();
            IsAdAwailable(true);
        }
        
        DailyUiObject.SetActive(_dailyRewarRepository.IsRewardAvailable);
    }

    void GenerateDailyRewardObject()
    {
        // Worked values: index 1 gives 100 coins and only C2, index 3 gives 300 coins and only C1,
        // and index 5 or higher gives 100 times the index in coins plus one of each consumable.
        var index = _dailyRewarRepository.RewardIndex;
        var coins = 100 * index;
        var c1 = index > 2 ? 1 : 0;
        var c2 = index != 3 ? 1 : 0;
        var c3 = index == 2 || index > 4 ? 1 : 0;
    
        DailyRewardObject = new DailyRewardObject(coins, c1, c2, c3, index);
    }

    public void CollectTodaysReward()
    {
        // Needs DailyRewardObject, which Start builds only when a reward is available.
        DistributeReward();
        
        _dailyRewarRepository.CollectTodaysReward();
        AnalyticsCustomEvents.DailyRewardCollectedEvent(DailyRewardObject);
    
    }
    
    private void AdditionalRewardFromAd()
    {
        DistributeReward();
        
    }

    private void DistributeReward()
    {
        CoinsRepository.Increase(DailyRewardObject.Coins);
        CollectedCoinsCount.UpdateCount();
        
        if (DailyRewardObject.C1 > 0)
            ConsumablesManagerForStartMenu.AddConsumable1(DailyRewardObject.C1);

        if (DailyRewardObject.C2 > 0)
            ConsumablesManagerForStartMenu.AddConsumable2(DailyRewardObject.C2);

        if (DailyRewardObject.C3 > 0)
            ConsumablesManagerForStartMenu.AddConsumable3(DailyRewardObject.C3);
    }

    public bool IsAdAwailable(bool fetch)
    {
        return AdsManager.IsReadyRewarded(fetch) || AdsManager.IsReady();
    }
    public void ShowAd()
    {
        if (AdsManager.IsReadyRewarded(false))
        {
            // Removing before adding keeps the handler attached at most once if ShowAd runs again
            // before an ad finishes.
            AdsManager.OnRewardedAdFinished -= RewardedAdHandler;
            
            AdsManager.OnRewardedAdFinished += RewardedAdHandler;
        
            AdsManager.ShowRewardedAd();
        }
        else
        {
            AdsManager.OnInterstitialAdFinished -= InterstitialAdHandler;
            AdsManager.OnInterstitialAdFinished += InterstitialAdHandler;
            AdsManager.ShowAd();
        }
    }
    
    private void RewardedAdHandler(bool status)
    {
        if (status)
        {
            AdditionalRewardFromAd();
            AnalyticsCustomEvents.DailyRewardAdWatchedEvent(true);
        }
        else
            FailedToShowRewardedAdReward();
        
        
        _dailyUi.RewardedAdWatched(status);
        AdsManager.OnRewardedAdFinished -= RewardedAdHandler;
    }
    
    private void InterstitialAdHandler()
    {
        AdditionalRewardFromAd();
        AnalyticsCustomEvents.DailyRewardAdWatchedEvent(false);
        
        _dailyUi.RewardedAdWatched(true);
        AdsManager.OnInterstitialAdFinished -= InterstitialAdHandler;
    }

    private void FailedToShowRewardedAdReward()
    {
        // A rewarded ad that fails to show still pays a flat 100 coins, with no consumables.
        CoinsRepository.Increase(100);
        CollectedCoinsCount.UpdateCount();
    }
    


}
