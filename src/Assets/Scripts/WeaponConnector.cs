/*
 * Connects the weapon button of a bandit's HUD panel to the bandit's WeaponSlot and Stats. Start
 * fetches the components and shows the current weapon's icon and ammo. Update refreshes the icon,
 * ammo count and reload button every frame. Pressing the button equips the next primary weapon,
 * and the button is disabled under an overlay while the bandit is casting or its weapon is not
 * ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponConnector : MonoBehaviour
{
    public Panel parentPanel;
    public GameObject weaponReloadButton;

    private GameObject bandit;
    private WeaponSlot weaponSlot;
    private Stats stats;

    public Image weaponImage;
    public Text weaponAmmoText;
    public Button weaponButton;
    public GameObject disabledButtonOverlay;

    private bool canChangeWeapon { get { return !stats.isCasting && stats.isWeaponReady; } }

    private void Start()
    {
        bandit = parentPanel.data.bandit;
        weaponSlot = bandit.GetComponent<WeaponSlot>();
        stats = bandit.GetComponent<Stats>();

        weaponImage.sprite = weaponSlot.currentWeapon.Icon;
        weaponImage.gameObject.SetActive(true);
        weaponAmmoText.text = stats.Ammo.ToString();
    }

    private void Update()
    {
        weaponReloadButton.SetActive(weaponSlot.CanReload());
        weaponAmmoText.text = stats.Ammo.ToString();
        weaponImage.sprite = weaponSlot.currentWeapon.Icon;
        disabledButtonOverlay.SetActive(!canChangeWeapon);
        weaponButton.interactable = canChangeWeapon;
    }

    public void Activate()
    {   
        weaponSlot.EquipNextPrimaryWeapon();
    }

    public void Reload()
    {
        weaponSlot.Reload();
    }
}
