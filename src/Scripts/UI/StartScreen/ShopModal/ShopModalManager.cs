/*
 * A start-menu shop for three consumables priced at 400, 200 and 250 coins. OnEnable sets each
 * pair of buy buttons interactable only when the coin balance covers the price, and shows the
 * owned counts read from ConsumablesForStartMenuShop. Each Buy method adds the item, deducts its
 * price, refreshes the coin display and the buttons, then raises the local count instead of
 * reading it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.StartScreen.ShopModal
{
    public class ShopModalManager : MonoBehaviour
    {
        public CollectedCoinsCount CollectedCoinsCount;
        public CoinsRepository CoinsRepository;
        public Consumables.UI.ConsumablesForStartMenuShop ConsumablesForStartMenuShop;
        public Button BuyC1, BuyC2, BuyC3, BuyC1Text, BuyC2Text, BuyC3Text;
        public Text C1Count, C2Count, C3Count;
        /// <summary>
        /// C1 is the 100-kill item, C2 the 50-kill item and C3 the plus-coins item.
        /// </summary>
        private const int C1Cost = 400;
        private const int C2Cost = 200;
        private const int C3Cost = 250;
        private int _c1Count;
        private int _c2Count;
        private int _c3Count;

        private void OnEnable()
        {
            CheckButtons();

            _c1Count = ConsumablesForStartMenuShop.GetCountC100Kill();
            _c2Count = ConsumablesForStartMenuShop.GetCountC50Kill();
            _c3Count = ConsumablesForStartMenuShop.GetCountCPlusCoins();
            C1Count.text = _c1Count.ToString();
            C2Count.text = _c2Count.ToString();
            C3Count.text = _c3Count.ToString();
        }

        public void Buy100Kill()
        {
            ConsumablesForStartMenuShop.Buy100Kill();
            // The Buy methods do not check the balance. Funds are enforced only through
            // CheckButtons disabling buttons the balance can't cover.
            CoinsRepository.Reduce(C1Cost);
            CollectedCoinsCount.UpdateCount();
            CheckButtons();
            // The displayed count is raised locally to match the purchase just made.
            _c1Count++;
            C1Count.text = _c1Count.ToString();
        }

        public void Buy50Kill()
        {
            ConsumablesForStartMenuShop.Buy50Kill();
            CoinsRepository.Reduce(C2Cost);
            CollectedCoinsCount.UpdateCount();
            CheckButtons();
            _c2Count++;
            C2Count.text = _c2Count.ToString();
        }

        public void BuyPlusCoins()
        {
            ConsumablesForStartMenuShop.BuyPlusCoins();
            CoinsRepository.Reduce(C3Cost);
            CollectedCoinsCount.UpdateCount();
            CheckButtons();
            _c3Count++;
            C3Count.text = _c3Count.ToString();
        }

        private void CheckButtons()
        {
            // Each item's button and its text button share one check. For example, at 450 coins
            // only C1 and C2 stay enabled. After buying C1, 50 coins remain and all three are
            // disabled.
            BuyC1Text.interactable = BuyC1.interactable = CoinsRepository.Amount() >= C1Cost;
            BuyC2Text.interactable = BuyC2.interactable = CoinsRepository.Amount() >= C2Cost;
            BuyC3Text.interactable = BuyC3.interactable = CoinsRepository.Amount() >= C3Cost;
        }
    }
}
