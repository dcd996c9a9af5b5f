/*
 * Renders the characters modal in two modes. The first is a selection grid with summary cards for
 * four characters. The second is a single-character view with one portrait, the damage, range and
 * skills-power levels, and their next prices. All values are read from the upgrade repository by
 * character index 0 to 3. CheckButtons enables each buy button from the repository's can-buy
 * checks and copies that state to a matching container button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.StartScreen.CharactersModal
{
    public class CharactersModalUI : MonoBehaviour
    {
        public GameObject BanditSelect;
        public GameObject BanditSelectedContainer;
        public GameObject B1Image;
        public GameObject B2Image;
        public GameObject B3Image;
        public GameObject B4Image;

        public Text DamageText;
        public Text RangeText;
        public Text SkillsPowerText;

        public Button BuyDamageButton;
        public Button BuyRangeButton;
        public Button BuySkillDamageButton;

        public Button BuyDamageButtonContainer;
        public Button BuyRangeButtonContainer;
        public Button BuySkillDamageButtonContainer;

        public Text DamageCost;
        public Text RangeCost;
        public Text SkillsPowerCost;

        public Character.Bandit.BanditsUpgradeRepository BanditsUpgradeRepository;

        /// <summary>
        /// Summary cards for the four characters, filled in by RenderCharacterSelection.
        /// </summary>
        public CharactersSelectModalSingleCharStats CharSelectB1Stats;
        public CharactersSelectModalSingleCharStats CharSelectB2Stats;
        public CharactersSelectModalSingleCharStats CharSelectB3Stats;
        public CharactersSelectModalSingleCharStats CharSelectB4Stats;

        public void RenderCharacterSelection()
        {
            BanditSelectedContainer.SetActive(false);
            BanditSelect.SetActive(true);
            
            CharSelectB1Stats.Render();
            CharSelectB2Stats.Render();
            CharSelectB3Stats.Render();
            CharSelectB4Stats.Render();
        }

        public void RenderCharacterView(int index)
        {
            BanditSelect.SetActive(false);
            BanditSelectedContainer.SetActive(true);

            // One portrait is shown for indices 0 to 3; any other index hides all four.
            B1Image.SetActive(index == 0);
            B2Image.SetActive(index == 1);
            B3Image.SetActive(index == 2);
            B4Image.SetActive(index == 3);

            UpdateDamageValues(index);
            UpdateRangeValues(index);
            UpdateSkillsPowerValues(index);
            CheckButtons(index);
        }

        public void UpdateDamageValues(int index)
        {
            // Damage and range are shown out of 10, e.g. "3 / 10", while skills power below is
            // shown out of 20.
            DamageText.text = BanditsUpgradeRepository.GetDamage(index).ToString() + " / 10";
            DamageCost.text = BanditsUpgradeRepository.GetNextDamagePriceString(index);
        }

        public void UpdateRangeValues(int index)
        {
            RangeText.text = BanditsUpgradeRepository.GetRange(index).ToString() + " / 10";
            RangeCost.text = BanditsUpgradeRepository.GetNextRangePriceString(index);
        }

        public void UpdateSkillsPowerValues(int index)
        {
            SkillsPowerText.text = BanditsUpgradeRepository.GetSkillsPower(index).ToString() + " / 20";
            SkillsPowerCost.text = BanditsUpgradeRepository.GetNextSkillsPowerPriceString(index);
        }

        public void CheckButtons(int index)
        {
            // Each button is enabled only when the repository's can-buy check for that stat and
            // character passes.
            BuyDamageButton.interactable = BanditsUpgradeRepository.CanBuyDamage(index);
            BuyRangeButton.interactable = BanditsUpgradeRepository.CanBuyRange(index);
            BuySkillDamageButton.interactable = BanditsUpgradeRepository.CanBuySkillsPower(index);

            // Container buttons copy the inner buttons so both parts of each control share one
            // enabled state.
            BuyDamageButtonContainer.interactable = BuyDamageButton.interactable;
            BuyRangeButtonContainer.interactable = BuyRangeButton.interactable;
            BuySkillDamageButtonContainer.interactable = BuySkillDamageButton.interactable;
        }
    }
}
