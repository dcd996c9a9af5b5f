/*
 * Curse adding the asset's health value to the global booster Health stat.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TemporaryBoostCurseHealth", menuName = "Curses/TemporaryBoosts/Health")]
public class TemporaryBoostCurseHealth : TemporaryBoostCurse
{
    public int health;

    public override void Activate()
    {
        ReferenceManager.statsGlobalBooster.Health += health;
    }
}
