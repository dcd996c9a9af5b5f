/*
 * Shows the current wave number and plays a zoom-in on this object's RectTransform each time it is
 * enabled. The scale grows from 0.1 to 1.3 over 0.6 seconds and settles back to 1 over 0.3
 * seconds. The banner then holds for 2 seconds and deactivates itself, so the next enable replays
 * the whole sequence.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/*
    https://docs.unity3d.com/ScriptReference/RectTransform.html need RectTransform instead Transform
*/
public class NewWaveForm : MonoBehaviour
{
    public Text waveText;
    private RectTransform rect;
    public WaveManager waveManager;

    private Vector3 initialSize;
    private Vector3 bigSize;
    private Vector3 finalSize;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();

        initialSize = new Vector3(0.1f, 0.1f, 0.1f);
        bigSize = new Vector3(1.3f, 1.3f, 1.3f);
        finalSize = new Vector3(1f, 1f, 1f);
    }

    private void OnEnable()
    {
        waveText.text = "Wave: " + waveManager.GetWaveNumber().ToString();
        rect.localScale = initialSize;
        StartCoroutine(ZoomInAnimation());
    }

    IEnumerator ZoomInAnimation()
    {
        float duration = 0.6f;
        float time = duration;

        while(time > 0f)
        {
            time -= Time.deltaTime;
            // time / duration falls from 1 to 0, so the scale moves from initialSize to bigSize;
            // with 0.3 s left, t is 0.5 and the scale is 0.7. Vector3.Lerp clamps t, so a last
            // step below zero still lands exactly on bigSize.
            rect.localScale = Vector3.Lerp(bigSize, initialSize, time / duration);
            yield return null;
        }

        // Both counters are reset for a shorter second phase that shrinks the scale from 1.3 to 1.
        time = duration = 0.3f;

        while (time > 0f)
        {
            time -= Time.deltaTime;
            rect.localScale = Vector3.Lerp(finalSize, bigSize, time / duration);
            yield return null;
        }

        // Both loops and this wait use scaled time, so they stall while Time.timeScale is 0.
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}
