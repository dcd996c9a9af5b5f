/*
 * Builds and sends named Unity Analytics custom events for device info, game start and end, waves,
 * tutorial and practice sessions, ads, shop purchases, rewards and menu clicks. Every method is
 * static and independent of the others. Each one reads current values from static game services
 * such as CoinManager, EnemyManager, GameDifficultiesService, GameDurationCounter and
 * ReferenceManager.waveManager at the moment it is called. It packs them into a fresh string-keyed
 * dictionary and hands that to Analytics.CustomEvent. Methods with nothing to report send only the
 * event name, and nothing is cached between calls.
 */
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but holds no instance state; callers use the static methods directly.
/// </summary>
public class AnalyticsCustomEvents : MonoBehaviour
{
    /// <summary>
    /// Takes a snapshot of display and hardware capabilities; DeviceInfoEvent.SendEvent wraps this
    /// call with a static once-only flag.
    /// </summary>
    public static void DeviceInfoEvent()
    {
        var eventName = "deviceInfoV2";
        var eventParameters = new Dictionary<string, object>();
        // The resolution is sent as its ToString text rather than as separate numeric width and
        // height parameters.
        eventParameters.Add("resolution", Screen.currentResolution.ToString());
        eventParameters.Add("maxTextureSize", SystemInfo.maxTextureSize);
        eventParameters.Add("systemMemorySize", SystemInfo.systemMemorySize);
        eventParameters.Add("graphicsMemorySize", SystemInfo.graphicsMemorySize);
        eventParameters.Add("processorType", SystemInfo.processorType);

        // Keys within each dictionary are distinct, because Dictionary.Add throws on a duplicate
        // key and the event would then never reach CustomEvent.
        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void StartGameEvent()
    {
        var eventName = "gameStart";
        var eventParameters = new Dictionary<string, object>();
        // Both values are read when this is called, so the event records whatever level type and
        // difficulty are set at that moment.
        eventParameters.Add("mode", GameLevelManager.getLevelType());
        eventParameters.Add("difficulty", GameDifficultiesService.Current);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void WaveCompletedEvent()
    {
        var waveManager = ReferenceManager.waveManager;
        var eventName = "waveCompleted";
        var eventParameters = new Dictionary<string, object>();
        // Coins held, coins lost and kills come from CoinManager and EnemyManager as they stand
        // when the wave finishes.
        eventParameters.Add("coins", CoinManager.getCoinCount);
        eventParameters.Add("enemiesKilled", EnemyManager.getKilledEnemies);
        eventParameters.Add("coinsLost", CoinManager.getLostCoinsCount);
        eventParameters.Add("waveNumber", waveManager.GetWaveNumber());

        Analytics.CustomEvent(eventName, eventParameters);
    }

    /// <summary>
    /// fromPauseMenu defaults to false, so ordinary callers can omit it; passing true lets a game
    /// over from the pause menu be told apart in the data.
    /// </summary>
    public static void GameOverEvent(bool fromPauseMenu = false)
    {
        var waveManager = ReferenceManager.waveManager;
        var eventName = "gameOver";
        var eventParameters = new Dictionary<string, object>();
        eventParameters.Add("coins", CoinManager.getCoinCount);
        // Casting TotalMinutes to int truncates: a game of 2 min 59 s reports 2, and any game
        // under a minute reports 0.
        eventParameters.Add("duration", (int)GameDurationCounter.Duration().TotalMinutes);
        eventParameters.Add("bossWave", waveManager.bossWave);
        eventParameters.Add("waveNumber", waveManager.GetWaveNumber());
        eventParameters.Add("fromPauseMenu", fromPauseMenu);
        eventParameters.Add("difficulty", GameDifficultiesService.Current);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void EndTutorialEvent()
    {
        var eventName = "endTutorial";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        // Uses the same truncated-minute duration as GameOverEvent; the start step, reached step
        // and completion flag come from TutorialGameManager statics.
        eventParameters.Add("duration", (int)GameDurationCounter.Duration().TotalMinutes);
        eventParameters.Add("startedAtStep", TutorialGameManager.StartedAtStep);
        eventParameters.Add("reachedStep", TutorialGameManager.ReachedStep);
        eventParameters.Add("completed", TutorialGameManager.Completed);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void EndPractiveModeEvent()
    {
        var eventName = "endPracticeMode";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters.Add("duration", (int)GameDurationCounter.Duration().TotalMinutes);
        // Sends the total kill count, unlike WaveCompletedEvent, which sends
        // EnemyManager.getKilledEnemies.
        eventParameters.Add("enemiesKilled", EnemyManager.getTotalKilledEnemies);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void ConsumableActivatedEvent(string type)
    {
        string eventName = "consumableUsed";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters.Add("type", type);
        // Reads the wave number through ReferenceManager.waveManager directly, without the local
        // copy that other methods keep.
        eventParameters.Add("waveNumber", ReferenceManager.waveManager.GetWaveNumber());
        eventParameters.Add("difficulty", GameDifficultiesService.Current);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void RewardedAdShowedEvent()
    {
        // Name-only events use the single-argument CustomEvent overload and send no parameters.
        Analytics.CustomEvent("rewardedAdShowed");
    }

    public static void RewardedAdSkippedEvent()
    {
        Analytics.CustomEvent("rewardedAdSkipped");
    }

    public static void RewardedAdFailedEvent()
    {
        Analytics.CustomEvent("rewardedAdFailed");
    }

    public static void HelpButtonClickedEvent()
    {
        Analytics.CustomEvent("helpButtonClicked");
    }

    public static void CreditsButtonClickedEvent()
    {
        Analytics.CustomEvent("creditsButtonClicked");
    }

    public static void CoinsCollectedEvent()
    {
        var eventName = "coinsCollected";
        var eventParameters = new Dictionary<string, object>();
        // Sends the persisted coin total from CoinsRepository, not the in-run count from
        // CoinManager that the game events use.
        eventParameters.Add("coins", CoinsRepository.Amount());

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void DailyRewardCollectedEvent(DailyRewardObject dailyRewardObject)
    {
        var eventName = "dailyRewardCollected";
        var eventParameters = new Dictionary<string, object>();
        // The parameter key is literally "string", and the value is a label such as "Day:3" for a
        // reward with Index 3.
        eventParameters.Add("string", "Day:" + dailyRewardObject.Index);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void DailyRewardAdWatchedEvent(bool rewarded)
    {
        var eventName = "dailyRewardAdWatched";
        var eventParameters = new Dictionary<string, object>();
        // rewarded holds the flag the caller passes in for this ad view.
        eventParameters.Add("rewarded", rewarded);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void ConsumableBoughtEvent(string type)
    {
        string eventName = "consumableBought";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        // The caller's type string is sent unchanged; CharacterUpgradeBoughtEvent below has the
        // same shape.
        eventParameters.Add("type", type);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void CharacterUpgradeBoughtEvent(string type)
    {
        string eventName = "characterUpgradeBought";
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters.Add("type", type);

        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void AdditionalTapHelpShowedEvent()
    {
        Analytics.CustomEvent("additionalTapHelpShowed");
    }

    public static void EndGameRewardAdWatchedEvent()
    {
        Analytics.CustomEvent("endGameRewardAdWatched");
    }
}
