/*
 * Keeps the sound setting in PlayerPrefs and applies it through the global AudioListener.volume,
 * which mutes or unmutes all audio at once; Awake restores it when the object loads.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private const string SoundKey = "sound";
    private const int SoundOn = 1;
    private const int SoundOff = 0;

    public bool IsSoundOn
    {
        get
        {
            // A missing key counts as on, so sound plays at first launch; any stored value other
            // than 1 means off.
            return !PlayerPrefs.HasKey(SoundKey) || PlayerPrefs.GetInt(SoundKey) == SoundOn;
        }
    }

    private void Awake()
    {
        AudioListener.volume = IsSoundOn ? 1f : 0f;
    }

    public void TurnOn()
    {
        PlayerPrefs.SetInt(SoundKey, SoundOn);
        AudioListener.volume = 1f;
    }

    public void TurnOff()
    {
        PlayerPrefs.SetInt(SoundKey, SoundOff);
        AudioListener.volume = 0f;
    }
}
