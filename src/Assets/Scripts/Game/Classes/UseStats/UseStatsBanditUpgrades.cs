/*
 * On Start, applies the repository's upgrades for Index to this object's Stats: skills power is
 * overwritten, while the damage and range bonuses are added on top.
 */
using Character.Bandit;
using UnityEngine;

public class UseStatsBanditUpgrades : MonoBehaviour
{
    public BanditsUpgradeRepository BanditsUpgradeRepository;
    public int Index;

    void Start()
    {
        Stats targetStats = GetComponent<Stats>();
        targetStats.SkillsPower = BanditsUpgradeRepository.GetSkillsPower(Index);
        targetStats.AdditionalDamage += BanditsUpgradeRepository.GetDamage(Index);
        targetStats.AdditionalRange += BanditsUpgradeRepository.GetRange(Index);
    }
}
