/*
 * Rolls a random value from 0 to 1 and succeeds when it is below chance.
 */
using UnityEngine;

public static class RandomChance
{
    // chance: from 0 (never) to 1 (always)
    public static bool isSuccess(float chance)
    {
        return Random.Range(0f, 1f) < chance;
    }

    public static bool isFailure(float chance)
    {
        return !isSuccess(chance);
    }
}
