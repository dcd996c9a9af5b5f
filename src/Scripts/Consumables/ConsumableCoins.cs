/*
 * Adds 200 coins through CoinManager and reports a "coins" analytics event.
 */
using UnityEngine;

public class ConsumableCoins : MonoBehaviour, IConsumable
{
    public void Activate()
    {
        CoinManager.IncreaseCount(200);
		AnalyticsCustomEvents.ConsumableActivatedEvent("coins");
    }
}
