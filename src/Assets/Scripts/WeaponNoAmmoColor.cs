/*
 * Tints an image with noAmmoColor while the bandit's ammo is zero. It restores the color recorded
 * at Start once ammo is above zero again. Each frame both cases are checked, and the color is
 * written only when it needs to change.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponNoAmmoColor : MonoBehaviour
{
    public Panel parentPanel;

    private GameObject bandit;
    private Stats stats;

    public Image element;
    public Color noAmmoColor;

    private Color defaultColor;

    private void Start()
    {
        bandit = parentPanel.data.bandit;
        stats = bandit.GetComponent<Stats>();

        defaultColor = element.color;
    }

    private void Update()
    {
        if (stats.Ammo == 0 && element.color != noAmmoColor)
        {
            element.color = noAmmoColor;
        }

        if (stats.Ammo != 0 && element.color == noAmmoColor)
        {
            element.color = defaultColor;
        }
    }
}
