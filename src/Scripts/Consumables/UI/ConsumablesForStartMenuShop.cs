/*
 * Shop hooks for the three stored consumables. The three getters and the three Buy methods map in
 * order to KillAllKey, KillHalfKey and CoinsKey. Each purchase adds exactly 1 to the stored count
 * and then sends an analytics event naming the type.
 */
using UnityEngine;

namespace Consumables.UI
{
    public class ConsumablesForStartMenuShop : MonoBehaviour
    {
        public int GetCountC100Kill()
        {
            return ConsumablesRepository.Amount(ConsumablesRepository.KillAllKey);
        }

        public int GetCountC50Kill()
        {
            return ConsumablesRepository.Amount(ConsumablesRepository.KillHalfKey);
        }

        public int GetCountCPlusCoins()
        {
            return ConsumablesRepository.Amount(ConsumablesRepository.CoinsKey);
        }

        public void Buy100Kill()
        {
            // The stored count changes before the analytics event is sent.
            ConsumablesRepository.Increase(ConsumablesRepository.KillAllKey, 1);
            AnalyticsCustomEvents.ConsumableBoughtEvent("killAll");
        }

        public void Buy50Kill()
        {
            ConsumablesRepository.Increase(ConsumablesRepository.KillHalfKey, 1);
            AnalyticsCustomEvents.ConsumableBoughtEvent("killHalf");
        }

        public void BuyPlusCoins()
        {
            ConsumablesRepository.Increase(ConsumablesRepository.CoinsKey, 1);
            AnalyticsCustomEvents.ConsumableBoughtEvent("coins");
        }
    }
}
