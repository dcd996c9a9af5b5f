/*
 * Curse that adds a random health amount, from minHealth to maxHealth inclusive, to the global
 * additional stats.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AdditionalStatsCurseHealth", menuName = "Curses/AdditionalStats/Health")]
public class AdditionalStatsCurseHealth : AdditionalStatsCurse
{
    public int minHealth;
    public int maxHealth;

    public override void Activate()
    {
        ReferenceManager.statsGlobalAdditional.Health += Random.Range(minHealth, maxHealth + 1);
    }
}
