/*
 * Calls CheckState on the SoundButton on the same object once per second. The loop keeps running
 * while _working is true, and nothing in this class sets it false.
 */
using System.Collections;
using UnityEngine;

public class SoundButtonChecker : MonoBehaviour
{
    private SoundButton _soundButton;
    private bool _working;

    private void Awake()
    {
        _soundButton = GetComponent<SoundButton>();
        _working = true;
    }

    private IEnumerator Start()
    {
        while (_working)
        {
            yield return new WaitForSeconds(1f);
            _soundButton.CheckState();
        }

        yield return null;
    }
}
