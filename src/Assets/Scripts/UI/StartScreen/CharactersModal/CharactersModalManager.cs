/*
 * Tracks which of four characters is selected in the characters modal and drives
 * CharactersModalUI. Enabling the modal shows the selection grid, and selecting or cycling shows
 * one character. Each buy call asks the upgrade repository to purchase for the selected character.
 * It then refreshes that stat, the buy buttons and the coin count.
 */
using UnityEngine;

namespace Game.UI.StartScreen.CharactersModal
{
    public class CharactersModalManager : MonoBehaviour
    {
        /// <summary>
        /// Stays 0 until SelectCharacter or cycling changes it.
        /// </summary>
        private int _selectedCharacter;
        public CharactersModalUI CharactersModalUi;
        public Character.Bandit.BanditsUpgradeRepository BanditsUpgradeRepository;
        public CollectedCoinsCount CollectedCoinsCount;

        private void OnEnable()
        {
            CharactersModalUi.RenderCharacterSelection();
        }

        public void SelectCharacter(int index)
        {
            _selectedCharacter = index;
            CharactersModalUi.RenderCharacterView(_selectedCharacter);
        }

        public void NextCharacter()
        {
            // Wraps forward over the four characters, so 3 becomes 0.
            _selectedCharacter += 1;

            if (_selectedCharacter == 4)
            {
                _selectedCharacter = 0;
            }

            CharactersModalUi.RenderCharacterView(_selectedCharacter);
        }

        public void PreviousCharacter()
        {
            // Wraps backward, so 0 becomes 3.
            _selectedCharacter -= 1;

            if (_selectedCharacter == -1)
            {
                _selectedCharacter = 4 - 1;
            }

            CharactersModalUi.RenderCharacterView(_selectedCharacter);
        }

        public void BuyDamage()
        {
            // After the purchase, all three buy buttons and the coin label are refreshed along
            // with the stat, since the repository decides each button separately.
            BanditsUpgradeRepository.BuyDamage(_selectedCharacter);
            CharactersModalUi.UpdateDamageValues(_selectedCharacter);
            CharactersModalUi.CheckButtons(_selectedCharacter);
            CollectedCoinsCount.UpdateCount();
        }

        public void BuyRange()
        {
            BanditsUpgradeRepository.BuyRange(_selectedCharacter);
            CharactersModalUi.UpdateRangeValues(_selectedCharacter);
            CharactersModalUi.CheckButtons(_selectedCharacter);
            CollectedCoinsCount.UpdateCount();
        }

        public void BuySkillsPower()
        {
            BanditsUpgradeRepository.BuySkillsPower(_selectedCharacter);
            CharactersModalUi.UpdateSkillsPowerValues(_selectedCharacter);
            CharactersModalUi.CheckButtons(_selectedCharacter);
            CollectedCoinsCount.UpdateCount();
        }
    }
}
