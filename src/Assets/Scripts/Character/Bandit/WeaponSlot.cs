/*
 * Keeps the bandit's Stats in line with the weapon in hand. Awake gathers the non-skill IWeapon
 * components, picks the primary one and equips it. EquipWeapon copies the weapon's numbers into
 * Stats, sets the animator index and starts an equipping delay, after which WeaponReady marks the
 * weapon usable. Reload sets isReloading and fires the reload trigger, but the ammo is refilled
 * only when the animation calls OnReloadAnimationEnd. OnWeaponChanged fires after every equip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Weapons are IWeapon components on the bandit: primary ones (IsForSkill false, IsDefault at start) and skills' ones.
[RequireComponent(typeof(Stats))]
public class WeaponSlot : MonoBehaviour {
    private Stats stats;
    private Animator anim;

    private List<IWeapon> primaryWeapons = new List<IWeapon>();
    private IWeapon primaryWeapon;

    private readonly int animationIndex = Animator.StringToHash("AnimationIndex");

    public IWeapon currentWeapon { get; private set; }

    public event Action OnWeaponChanged;

    private void Awake() {
        stats = GetComponent<Stats>();
        anim = GetComponent<Animator>();

        foreach (IWeapon weapon in GetComponents<IWeapon>()) {
            if (weapon.IsForSkill) {
                continue;
            }
            primaryWeapons.Add(weapon);
            // The last weapon flagged IsDefault wins; if none is flagged, the first non-skill
            // weapon found stays primary.
            if (weapon.IsDefault || primaryWeapon == null) {
                primaryWeapon = weapon;
            }
        }

        EquipPrimaryWeapon();
    }

    public int AmmoLeft() {
        return stats.Ammo;
    }

    public bool CanReload() {
        // A weapon whose ReloadAnimation is 0 never reloads; any other weapon needs ammo below its
        // full amount and no reload, cast or equipping delay in progress.
        return currentWeapon.ReloadAnimation != 0 &&
            stats._Ammo < currentWeapon.Ammo &&
            !stats.isReloading &&
            !stats.isCasting &&
            stats.isWeaponReady;
    }

    public void Reload() {
        if (!CanReload()) {
            return;
        }
        stats.isReloading = true;
        anim.SetTrigger(currentWeapon.ReloadAnimation);
    }

    // Called by the bandit at the end of his reload animation.
    public void OnReloadAnimationEnd() {
        // Only a reload that Reload started and no equip has cancelled refills; any other call to
        // this does nothing.
        if (!stats.isReloading) {
            return;
        }
        stats._Ammo = currentWeapon.Ammo;
        stats.isReloading = false;
    }

    public void EquipWeapon(IWeapon weapon) {
        if (!weapon.IsForSkill) {
            primaryWeapon = weapon;
        }
        currentWeapon = weapon;

        stats.Damage = weapon.Damage;
        stats.Range = weapon.Range;
        stats.AttackRate = weapon.FireRate;
        stats._Ammo = weapon.Ammo;
        stats.Accuracy = weapon.Accuracy;
        stats.PierceChance = weapon.PierceChance;
        stats.ProjectilesCount = weapon.ProjectilesCount;
        stats.ProjectileGoThroughCount = weapon.ProjectileGoThroughCount;
        stats.ProjectileType = weapon.ProjectileType;
        stats.AttackAnimation = weapon.AttackAnimation;
        stats.AttackSound = weapon.AttackSound;
        anim.SetInteger(animationIndex, weapon.AnimationIndex);

        stats.isReloading = false;
        stats.isWeaponReady = false;
        // Cancelling the pending WeaponReady first restarts the delay, so the first weapon's timer
        // cannot ready a weapon equipped right after it.
        CancelInvoke("WeaponReady");
        Invoke("WeaponReady", weapon.EquippingTime);

        if (OnWeaponChanged != null) {
            OnWeaponChanged();
        }
    }

    public void EquipPrimaryWeapon() {
        EquipWeapon(primaryWeapon);
    }

    public void EquipNextPrimaryWeapon() {
        // Cycles through the primaries in the order Awake found them and wraps: with three weapons
        // and the primary at index 2, next is (2+1)%3 = 0.
        int next = (primaryWeapons.IndexOf(primaryWeapon) + 1) % primaryWeapons.Count;
        EquipWeapon(primaryWeapons[next]);
    }

    private void WeaponReady() {
        stats.isWeaponReady = true;
    }
}
