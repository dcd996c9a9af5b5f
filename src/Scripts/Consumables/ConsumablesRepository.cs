/*
 * Keeps consumable counts in PlayerPrefs under three fixed keys. A missing key reads as 0, and
 * Increase stores the current amount plus the given one, so a negative amount lowers the count.
 */
using UnityEngine;

public static class ConsumablesRepository
{
    public const string KillAllKey = "consumableKillAll";
    public const string KillHalfKey = "consumableKillHalf";
    public const string CoinsKey = "consumableCoins";

    public static int Amount(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 0;
    }

    public static void Increase(string key, int amount)
    {
        PlayerPrefs.SetInt(key, Amount(key) + amount);
    }
}
