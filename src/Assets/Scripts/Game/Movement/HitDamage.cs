/*
 * Subtracts hit damage from Stats and, the first time health reaches zero or below, dispatches the
 * kill and marks the object dead.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class HitDamage : MonoBehaviour, IHitable
{

    private Stats stats;

    void Awake()
    {
        stats = GetComponent<Stats>();
    }
    #region IHitable
    public void Hit(int damage, GameObject attacker)
    {
        stats._Health -= damage;
        if (stats.Health <= 0 && !stats.isDead)
        {
            ActivateAction.Kill(gameObject, attacker);
            // Set after the kill so later hits skip this branch.
            stats.isDead = true;
        }
    }

    #endregion
}
