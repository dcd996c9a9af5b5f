/*
 * Each time the object is enabled, sets its Text to "Boss fight" on a boss wave, or otherwise to
 * the WaveManager's wave number.
 */
using UnityEngine;
using UnityEngine.UI;

/*
    Text: "Wave: 1"
*/
public class WaveNumber : MonoBehaviour
{
    public WaveManager waveManager;
    private Text waveNumber;

    private void Awake()
    {
        waveNumber = GetComponent<Text>();
    }

    private void OnEnable()
    {
        if(waveManager.bossWave)
        {
            waveNumber.text = "Boss fight";
        } else
        {
            waveNumber.text = "Wave: " + waveManager.GetWaveNumber();
        }
    }
}
