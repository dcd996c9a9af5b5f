/*
 * Switches a panel between an offer to watch an ad, a countdown to the next ad and a reward
 * display. It asks ConsumablesManager whether an ad is due and available, how long is left, and to
 * show the ad. It registers itself with the manager in Awake, so the manager reference must be set
 * before that. ShowRewardState shows the icon for reward 1, 2 or 3, or the error text for 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsumablesUIStates : MonoBehaviour
{
    public ConsumablesManager ConsumablesManager;

    public GameObject AdState;
    public GameObject TimeLeftState;
    public Text TimeLeftText;
    public GameObject RewardState;
    public GameObject Consumable1Icon;
    public GameObject Consumable2Icon;
    public GameObject Consumable3Icon;
    public GameObject AdErrorText;

    private void Awake()
    {
        ConsumablesManager.RegisterUIStates(this);
    }

    public void CheckState()
    {
        var adState = ConsumablesManager.IsItTimeForNextAd() && ConsumablesManager.IsAdAwailable(false);

        AdState.SetActive(adState);
        TimeLeftState.SetActive(!adState);
        RewardState.SetActive(false);

        if (!adState)
        {
            // The value is taken as .NET ticks: 750,000,000 ticks is 75 seconds and shows "01:15".
            // Minutes are total minutes, so 90 minutes shows "90:00" rather than wrapping to
            // hours. Zero or less shows the no-ads text.
            var timeLeft = new System.TimeSpan(ConsumablesManager.TimeLeftForNextAd());
            TimeLeftText.text = timeLeft.Ticks > 0
                ? string.Format("{0:00}:{1:00}", (int)timeLeft.TotalMinutes, timeLeft.Seconds)
                : "No ads available";
        }
    }

    public void WatchAdButtonClicked()
    {
        // Only the offer is hidden here; ShowRewardState later takes over the panel.
        AdState.SetActive(false);
        ConsumablesManager.ShowAd();
    }

    public void ShowRewardState(int reward)
    {
        AdState.SetActive(false);
        TimeLeftState.SetActive(false);
        RewardState.SetActive(true);

        Consumable1Icon.SetActive(reward == 1);
        Consumable2Icon.SetActive(reward == 2);
        Consumable3Icon.SetActive(reward == 3);
        // Any reward outside 0 to 3 leaves all four hidden, with the reward panel showing empty.
        AdErrorText.SetActive(reward == 0);
    }
}
