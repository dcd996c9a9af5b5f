/*
 * Adds a given amount to one of the three stored consumable counts, with one method per key,
 * through ConsumablesRepository.
 */
using UnityEngine;

public class ConsumablesManagerForStartMenu : MonoBehaviour
{
    public void AddConsumable1(int amount)
    {
        ConsumablesRepository.Increase(ConsumablesRepository.KillAllKey, amount);
    }

    public void AddConsumable2(int amount)
    {
        ConsumablesRepository.Increase(ConsumablesRepository.KillHalfKey, amount);
    }

    public void AddConsumable3(int amount)
    {
        ConsumablesRepository.Increase(ConsumablesRepository.CoinsKey, amount);
    }
}
