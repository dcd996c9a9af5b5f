/*
 * Serializable, so Unity stores the bandit reference inside the Panel that owns it.
 */
using UnityEngine;

[System.Serializable]
public class PanelData
{
    public GameObject bandit;
}
