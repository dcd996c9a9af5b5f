/*
 * Presents the daily reward. The button is shown at Start, and Render opens the modal and fills in
 * the day's coins, day number and consumable icons. Render also collects the reward through
 * DailyRewardManager and offers a rewarded ad when one is available. The ad's result arrives in
 * RewardedAdWatched: success shows doubled coins, the 2x marker and the extra candles, and failure
 * shows an error text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyUI : MonoBehaviour
{
    public GameObject DailyUiButton;
    public GameObject DailyUiModal;

    public Text CoinsRewardText;
    public Text DailyRewardDayText;

    public GameObject Consumable1Icon;
    public GameObject Consumable2Icon;
    public GameObject Consumable3Icon;
    public GameObject Consumables2X;
    public GameObject AdditionalCandles;

    public GameObject WatchAdButton;
    public GameObject AdErrorText;

    public DailyRewardManager DailyRewardManager;

    private void Awake()
    {
        DailyUiModal.SetActive(false);
    }

    private void Start()
    {
        DailyUiButton.SetActive(true);
    }

    public void Render()
    {
        DailyRewardObject dailyRewardObject = DailyRewardManager.DailyRewardObject;

        DailyUiModal.SetActive(true);
        DailyUiButton.SetActive(false);

        CoinsRewardText.text = "+" + dailyRewardObject.Coins.ToString() + " Coins";
        DailyRewardDayText.text = "Day " + dailyRewardObject.Index.ToString();
        Consumable1Icon.SetActive(dailyRewardObject.C1 > 0);
        Consumable2Icon.SetActive(dailyRewardObject.C2 > 0);
        Consumable3Icon.SetActive(dailyRewardObject.C3 > 0);
        // The 2x marker starts hidden and appears only after a successful ad.
        Consumables2X.SetActive(false);

        // The reward is collected while the modal is rendered, before any ad is watched.
        DailyRewardManager.CollectTodaysReward();

        // The ad button and the extra-candles element are driven from the same check with opposite
        // values.
        WatchAdButton.SetActive(DailyRewardManager.IsAdAwailable(false));
        AdditionalCandles.SetActive(!DailyRewardManager.IsAdAwailable(false));

        AdErrorText.SetActive(false);
    }

    public void WatchAdButtonClicked()
    {
        DailyRewardManager.ShowAd();
        WatchAdButton.SetActive(false);
    }

    public void RewardedAdWatched(bool status)
    {
        if (status)
        {
            DailyRewardObject dailyRewardObject = DailyRewardManager.DailyRewardObject;
            // Displays double the day's coins, e.g. 50 becomes "+100 Coins".
            CoinsRewardText.text = "+" + (dailyRewardObject.Coins * 2).ToString() + " Coins";

            Consumables2X.SetActive(true);
            AdditionalCandles.SetActive(true);
        }
        else
        {
            AdErrorText.SetActive(true);
        }
    }
}
