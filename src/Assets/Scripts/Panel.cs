using UnityEngine;

// A bottom panel slot: the bandit it shows is in data.
public class Panel : MonoBehaviour
{
    public PanelData data = new PanelData();
}
