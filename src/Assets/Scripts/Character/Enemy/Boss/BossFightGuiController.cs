/*
 * Links a boss's Stats to the shared boss fight panel. Start shows the panel and sets the name and
 * the health bar's maximum, and Update copies the health into the bar every frame.
 * NecromancerDrain drives the interrupt bar methods, and OnDestroy hides both the interrupt bar
 * and the panel again.
 */
using UnityEngine;

public class BossFightGuiController : MonoBehaviour
{
    public string bossName;

    private BossFightGUI bossFightGUI;

    private Stats stats;

    private int _maxValue;
    private int _health;

    private void Awake()
    {
        stats = GetComponent<Stats>();
    }

    private void Start()
    {
        // Depends on the static panel reference having been set before this Start runs.
        BossFightGUI.bossFightGUIGameObject.SetActive(true);
        bossFightGUI = BossFightGUI.bossFightGUIGameObject.GetComponent<BossFightGUI>();
        bossFightGUI.interruptBarContainer.SetActive(false);
        bossFightGUI.bossName.text = bossName;
        // Done in Start, after every Awake has run, so health set in a boss's Awake is already in
        // place.
        bossFightGUI.bossHealthBar.maxValue = stats.Health;
        _maxValue = stats.Health;
    }

    private void Update()
    {
        _health = stats.Health;
        // The maximum only ever grows: health that rises later, for example through difficulty
        // bonuses added in another Start or through healing, becomes the new maximum so the bar
        // never overflows.
        if (_maxValue < _health)
        {
            bossFightGUI.bossHealthBar.maxValue = _health;
            _maxValue = _health;
        }

        bossFightGUI.bossHealthBar.value = _health;
    }

    public void ActivateInterruptBar(int maxValue)
    {
        bossFightGUI.interruptBar.maxValue = maxValue;
        bossFightGUI.interruptBar.value = 0;
        bossFightGUI.interruptBarContainer.SetActive(true);
    }

    public void FillInterruptBar(int value)
    {
        // Adds to the current value; the Slider clamps it at its maxValue.
        bossFightGUI.interruptBar.value += value;
    }

    public void DeactivateInterruptBar()
    {
        bossFightGUI.interruptBarContainer.SetActive(false);
    }

    private void OnDestroy()
    {
        if (bossFightGUI.interruptBarContainer != null)
            bossFightGUI.interruptBarContainer.SetActive(false);
        if (BossFightGUI.bossFightGUIGameObject != null)
            BossFightGUI.bossFightGUIGameObject.SetActive(false);
    }
}
