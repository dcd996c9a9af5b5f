/*
 * Chooses the necromancer's skills. Skeleton summons run on a 15-second timer that reschedules
 * itself. Each time 750 damage has piled up while the boss is not casting, GetNextSkill picks a
 * skill. Skills are called by name through Invoke, so the returned strings must match method names
 * in this class. While a cast is running, Update keeps delaying the ranged attack.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class NecromancerAI : MonoBehaviour, IHitable
{
    private Stats stats;
    private EnemyRangedAttack rangedAttack;
    private NecromancerSummonSkeletons summonSkeletons;
    private NecromancerSummonPortal summonPortal;
    private NecromancerDrain drain;

    private int damageTaken;
    /// <summary>
    /// Damage that must accumulate before the next skill is chosen.
    /// </summary>
    private int damageTakeUntilNextSkill = 750;

    private bool justDrained;
    private bool justSummonedPortal;
    private bool skipSpecialSkill;

    private string[] skills = new string[2];

    private void Awake()
    {
        stats = GetComponent<Stats>();
        summonSkeletons = GetComponent<NecromancerSummonSkeletons>();
        summonPortal = GetComponent<NecromancerSummonPortal>();
        drain = GetComponent<NecromancerDrain>();
        rangedAttack = GetComponent<EnemyRangedAttack>();
    }

    private void Start()
    {
        skills[0] = "CastDrain";
        skills[1] = "CastSummonPortal";
        CastSummonSkeletons();
    }

    private void Update()
    {
        if (stats.isCasting)
        {
            rangedAttack.DelayAttack();
        }
    }

    private void CastSummonSkeletons()
    {
        // Cancelling before rescheduling keeps exactly one pending timer, which restarts at 15 s
        // on every call.
        CancelInvoke(nameof(CastSummonSkeletons));
        Invoke(nameof(CastSummonSkeletons), 15f);
        // A summon that falls during a cast is skipped, but the timer has already been
        // rescheduled.
        if (stats.isCasting)
            return;
        summonSkeletons.Activate();
    }

    private void CastSummonPortal()
    {
        summonPortal.Activate();
    }

    private void CastDrain()
    {
        drain.Activate();
    }

    /// <summary>
    /// Rotation when no portal is up, starting with every flag false: portal, skeletons, drain,
    /// skeletons, portal, and so on. While a portal exists, it always returns skeletons and leaves
    /// the flags as they are.
    /// </summary>
    private string GetNextSkill()
    {
        if (summonPortal.IsPortalActive)
        {
            return "CastSummonSkeletons";
        }

        if (skipSpecialSkill)
        {
            skipSpecialSkill = false;
            return "CastSummonSkeletons";
        }

        if (justDrained)
        {
            justDrained = false;
            skipSpecialSkill = true;
            justSummonedPortal = true;
            return "CastSummonPortal";
        }

        if (justSummonedPortal)
        {
            justSummonedPortal = false;
            skipSpecialSkill = true;
            justDrained = true;
            return "CastDrain";
        }

        if (!justDrained && !justSummonedPortal)
        {
            skipSpecialSkill = true;
            justSummonedPortal = true;
            return "CastSummonPortal";
        }

        return "CastSummonSkeletons";
    }

    public void Hit(int damage, GameObject attacker)
    {
        damageTaken += damage;
        // Damage keeps accumulating during a cast, so the first hit after the cast ends can
        // already trigger a skill.
        if (!stats.isCasting && damageTaken >= damageTakeUntilNextSkill)
        {
            damageTaken = 0;
            // Calls whichever method of this class the returned name refers to.
            Invoke(GetNextSkill(), 0f);
        }
    }
}
