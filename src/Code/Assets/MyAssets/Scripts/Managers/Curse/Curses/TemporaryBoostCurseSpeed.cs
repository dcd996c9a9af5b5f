/*
 * Curse adding the asset's speed value to the global booster Speed stat.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TemporaryBoostCurseSpeed", menuName = "Curses/TemporaryBoosts/Speed")]
public class TemporaryBoostCurseSpeed : TemporaryBoostCurse
{
    public int speed;

    public override void Activate()
    {
        ReferenceManager.statsGlobalBooster.Speed += speed;
    }
}
