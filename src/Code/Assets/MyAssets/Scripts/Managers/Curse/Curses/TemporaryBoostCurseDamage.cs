/*
 * Curse adding the asset's damage value to the global booster Damage stat.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TemporaryBoostCurseDamage", menuName = "Curses/TemporaryBoosts/Damage")]
public class TemporaryBoostCurseDamage : TemporaryBoostCurse
{
    public int damage;

    public override void Activate()
    {
        ReferenceManager.statsGlobalBooster.Damage += damage;
    }
}
