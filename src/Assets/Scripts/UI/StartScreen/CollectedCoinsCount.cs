/*
 * Shows the saved coin amount in the Text on this object, set at Start and set again whenever
 * UpdateCount is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectedCoinsCount : MonoBehaviour
{
    private Text coinCountPlaceholder;

    private void Awake()
    {
        coinCountPlaceholder = GetComponent<Text>();
    }

    private void Start()
    {
        coinCountPlaceholder.text = CoinsRepository.Amount().ToString();
    }

    public void UpdateCount()
    {
        Start();
    }
}
