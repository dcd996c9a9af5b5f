/*
 * A button for one stored consumable. Its shown count is the saved amount plus an unsaved in-game
 * change. Use spends one by lowering the change and activates the IConsumable on the same object.
 * EndGame writes the change into storage and zeroes it, so the repository is only touched at the
 * game's end. CheckState refreshes the label and disables the button when the count is zero or
 * less.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ConsumableButton : MonoBehaviour
{
    public string ConsumableKey;
    public Text CountText;

    private Button _button;
    private IConsumable _consumable;
    private int _change;

    private int Count
    {
        get { return ConsumablesRepository.Amount(ConsumableKey) + _change; }
    }

    private void Awake()
    {
        _button = GetComponent<Button>();
        _consumable = GetComponent<IConsumable>();
    }

    private void Start()
    {
        CheckState();
    }

    /// <summary>
    /// Does not refresh the label or button; CheckState has to be called to show the new count.
    /// </summary>
    public void Add(int amount)
    {
        _change += amount;
    }

    public void CheckState()
    {
        CountText.text = Count.ToString();
        _button.interactable = Count > 0;
    }

    public void Use()
    {
        // At zero or below, nothing is spent or activated.
        if (Count <= 0)
        {
            return;
        }

        _change--;
        _consumable.Activate();
        CheckState();
    }

    public void EndGame()
    {
        ConsumablesRepository.Increase(ConsumableKey, _change);
        _change = 0;
    }
}
