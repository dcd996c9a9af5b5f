/*
 * Curse that adds attackRate (0.1 unless the asset sets it) to the global additional AttackRate
 * each time it activates.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AdditionalStatsCurseAttackRate", menuName = "Curses/AdditionalStats/AttackRate")]
public class AdditionalStatsCurseAttackRate : AdditionalStatsCurse
{
    public float attackRate = 0.1f;

    public override void Activate()
    {
        ReferenceManager.statsGlobalAdditional.AttackRate += attackRate;
    }
}
