/*
 * Tracks the daily reward streak in PlayerPrefs: the last collected index and the tick count of
 * the last collection. Awake loads both, decides whether a reward is available today and works out
 * the index to offer. Nothing is saved until CollectTodaysReward.
 */
using System;
using UnityEngine;


public class DailyRewardRepository : MonoBehaviour
{
    public bool IsRewardAvailable { get; private set; }
    public int RewardIndex { get; private set; }

    private DateTime _lastRewardCollected;

    private const string DailyRewardIndex = "dailyRewardIndex";
    private const string DailyRewardCollected = "dailyRewardCollected";

    private void Awake()
    {
        if (!PlayerPrefs.HasKey(DailyRewardIndex))
            PlayerPrefs.SetInt(DailyRewardIndex,0);

        RewardIndex = PlayerPrefs.GetInt(DailyRewardIndex);

        // A missing timestamp defaults to two days ago, so a first launch has a reward available
        // and starts the streak at index 1.
        if (!PlayerPrefs.HasKey(DailyRewardCollected))
            PlayerPrefs.SetString(DailyRewardCollected,DateTime.Now.Subtract(TimeSpan.FromDays(2)).Ticks.ToString());
        
        _lastRewardCollected = new DateTime(Int64.Parse(PlayerPrefs.GetString(DailyRewardCollected)));


        IsRewardAvailable = _IsRewardAvailable();
        CheckRewardIndex();

    }

    public void CollectTodaysReward()
    {
        PlayerPrefs.SetInt(DailyRewardIndex,RewardIndex);
        PlayerPrefs.SetString(DailyRewardCollected, DateTime.Now.Ticks.ToString());
    }

    bool _IsRewardAvailable()
    {
        var lastRewardDay = _lastRewardCollected.DayOfYear;
        var lastRewardYear = _lastRewardCollected.Year;
        var currentDayOfYear = DateTime.Now.DayOfYear;
        var currentYear = DateTime.Now.Year;

    
        // The same year with the same or a later day gives false, as does a later year; an earlier
        // day this year or any earlier year gives true.
        return lastRewardYear == currentYear && lastRewardDay == currentDayOfYear ? false : (lastRewardYear == currentYear && lastRewardDay < currentDayOfYear ? true : (lastRewardYear < currentYear ? true : false));
            
    }
    
    void CheckRewardIndex()
    {
        // Example: a saved index of 3 collected yesterday gives 4, while one collected two days
        // ago resets to 1.
        if (DaysPassedSinceLastReward() > 1)
            RewardIndex = 0;

        RewardIndex++;
        
    }

    int DaysPassedSinceLastReward()
    {
        return (DateTime.Now.Date - _lastRewardCollected.Date).Days;
    }

    
}
