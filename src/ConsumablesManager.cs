/*
 * Grants a random consumable after an ad, showing a rewarded ad when ready or else an
 * interstitial. The last reward time is kept as DateTime ticks in PlayerPrefs under "rAd", which
 * the cooldown methods read back. RegisterUIStates must run before an ad finishes, since both
 * handlers report to that UI object.
 */
using UnityEngine;

public class ConsumablesManager : MonoBehaviour
{
    /// <summary>
    /// At 100 ns per tick, 9,000,000,000 ticks is 900 seconds, a 15-minute cooldown.
    /// </summary>
    private const long TimeBetweenAdsTicks = 9000000000L;
    public ConsumableButton Cons1;
    public ConsumableButton Cons2;
    public ConsumableButton Cons3;
    private AdsManager _adsManager;
    private ConsumablesUIStates _consumablesUiStates;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("rAd"))
        {
            // Seeds the stamp one day (864,000,000,000 ticks) in the past, so IsItTimeForNextAd
            // returns true on first run.
            PlayerPrefs.SetString("rAd", System.DateTime.Now.Subtract(new System.TimeSpan(864000000000L)).Ticks.ToString());
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _adsManager = ReferenceManager.adsManager;
        IsAdAwailable(true);
    }

    public void RegisterUIStates(ConsumablesUIStates consumablesUiStates)
    {
        _consumablesUiStates = consumablesUiStates;
    }

    public void ShowAd()
    {
        if (_adsManager.IsReadyRewarded(false))
        {
            // Removing before adding keeps a single subscription even if ShowAd is called
            // repeatedly.
            _adsManager.OnRewardedAdFinished -= RewardedAdHandler;
            _adsManager.OnRewardedAdFinished += RewardedAdHandler;
            _adsManager.ShowRewardedAd();
        }
        else
        {
            _adsManager.OnInterstitialAdFinished -= InterstitialAdHandler;
            _adsManager.OnInterstitialAdFinished += InterstitialAdHandler;
            _adsManager.ShowAd();
        }
        
    }

    private void RewardedAdHandler(bool status)
    {
        if (status)
        {
            _consumablesUiStates.ShowRewardState(RollReward());
            PlayerPrefs.SetString("rAd", System.DateTime.Now.Ticks.ToString());
        }
        else
        {
            // Zero tells the UI nothing was granted, and the timestamp is left alone so the
            // cooldown does not restart.
            _consumablesUiStates.ShowRewardState(0);
        }

        _adsManager.OnRewardedAdFinished -= RewardedAdHandler;
    }

    private void InterstitialAdHandler()
    {
        _consumablesUiStates.ShowRewardState(RollReward());
        PlayerPrefs.SetString("rAd", System.DateTime.Now.Ticks.ToString());
        _adsManager.OnInterstitialAdFinished -= InterstitialAdHandler;
    }
    
    private int RollReward()
    {
        // The int overload excludes the upper bound, so rolled is 1 to 100: 1–33 gives Cons1,
        // 34–66 Cons2, 67–100 Cons3.
        var rolled = UnityEngine.Random.Range(1, 101);
        if (rolled <= 33)
        {
            Cons1.Add(1);
            Cons1.CheckState();
            return 1;
        }

        if (rolled > 33 && rolled <= 66)
        {
            Cons2.Add(1);
            Cons2.CheckState();
            return 2;
        }

        Cons3.Add(1);
        Cons3.CheckState();
        return 3;
    }

    public bool IsAdAwailable(bool fetch)
    {
        return _adsManager.IsReadyRewarded(fetch) || _adsManager.IsReady();
    }

    public bool IsItTimeForNextAd()
    {
        var lastTime = System.Convert.ToInt64(PlayerPrefs.GetString("rAd"));
        var now = System.DateTime.Now.Ticks;
        return (now - lastTime >= TimeBetweenAdsTicks);
    }

    public long TimeLeftForNextAd()
    {
        var lastTime = System.Convert.ToInt64(PlayerPrefs.GetString("rAd"));
        var now = System.DateTime.Now.Ticks;
        // Example: 600 seconds after the last reward, left is 9e9 − 6e9 = 3e9 ticks (300 s); past
        // the cooldown it clamps to zero.
        var left = TimeBetweenAdsTicks - (now - lastTime);
        return left > 0 ? left : 0;
    }

    public void CheckUiState()
    {
        if (_consumablesUiStates == null)
        {
            // Retries every half second until RegisterUIStates supplies the UI object.
            Invoke("CheckUiState", 0.5f);
            return;
        }
        _consumablesUiStates.CheckState();
    }

    public void EndGame()
    {
        Cons1.EndGame();
        Cons2.EndGame();
        Cons3.EndGame();
    }
}
