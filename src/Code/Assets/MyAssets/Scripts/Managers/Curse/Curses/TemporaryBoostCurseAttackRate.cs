/*
 * Curse adding attackRate to the global booster AttackRate; CurseManager can draw it again after
 * ResetTemporaryBoostCurses.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TemporaryBoostCurseAttackRate", menuName = "Curses/TemporaryBoosts/AttackRate")]
public class TemporaryBoostCurseAttackRate : TemporaryBoostCurse
{
    public float attackRate;

    public override void Activate()
    {
        ReferenceManager.statsGlobalBooster.AttackRate += attackRate;
    }
}
