/*
 * Fills one character card in the selection grid with that character's damage, range and
 * skills-power levels from the upgrade repository. Index picks the character, and each value gets
 * a plus sign, e.g. "+3".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.StartScreen.CharactersModal
{
    public class CharactersSelectModalSingleCharStats : MonoBehaviour
    {
        public int Index;
        public Text Damage;
        public Text Range;
        public Text SkillsPower;

        public Character.Bandit.BanditsUpgradeRepository BanditsUpgradeRepository;
        
        public void Render()
        {
            Damage.text = "+" + BanditsUpgradeRepository.GetDamage(Index).ToString();
            Range.text = "+" + BanditsUpgradeRepository.GetRange(Index).ToString();
            SkillsPower.text = "+" + BanditsUpgradeRepository.GetSkillsPower(Index).ToString();
        }
    }
}
