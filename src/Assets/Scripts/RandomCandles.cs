/*
 * Each time the object is enabled, one candle is picked at random and shown, and that same candle
 * is hidden again on disable. Awake hides all candles first, so only the picked candle is visible.
 */
using UnityEngine;

public class RandomCandles : MonoBehaviour
{
    public GameObject[] candles;

    private GameObject currentActive;

    private void Awake()
    {
        foreach (GameObject candle in candles)
        {
            candle.SetActive(false);
        }
    }
    
    private void OnEnable()
    {
        // Random.Range with integers excludes the upper bound, so any index from 0 to Length - 1
        // can be picked.
        currentActive = candles[Random.Range(0, candles.Length)];
        currentActive.SetActive(true);
    }

    private void OnDisable()
    {
        currentActive.SetActive(false);
    }
}
