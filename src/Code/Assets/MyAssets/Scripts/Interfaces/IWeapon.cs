/*
 * Read-only weapon description covering damage, range, fire rate, ammo, projectile and pierce
 * settings, accuracy, animation indices, equip time, default and skill flags, projectile type,
 * icon and attack sound.
 */
using UnityEngine;

public interface IWeapon
{
    string Name { get; }
    int Damage { get; }
    float Range { get; }
    float FireRate { get; }
    int Ammo { get; }
    float PierceChance { get; }
    int ProjectilesCount { get; }
    int ProjectileGoThroughCount { get; }
    float Accuracy { get; }
    int AttackAnimation { get; }
    int ReloadAnimation { get; }
    int AnimationIndex { get; }
    float EquippingTime { get; }
    bool IsDefault { get; }
    bool IsForSkill { get; }
    string ProjectileType { get; }
    Sprite Icon { get; }
    AudioClip AttackSound { get; }
}
