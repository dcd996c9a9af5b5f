/*
 * Contract for skills: activate, hold, level-up and enhance actions, plus read-only metadata such
 * as cooldown, slot, icon, level and weapon or ammo requirements.
 */
using UnityEngine;

public interface ISkill
{
    void Activate();
    void Hold();
    void LevelUp();
    void Enhance();

    string Name { get; }
    float Cooldown { get; }
    Sprite Icon { get; }
    int Slot { get; }
    int Level { get; }
    string RequireWeapon { get; }
    bool IsRequireAmmo { get; }
    bool CanLevelUp { get; }
    bool SupportDrag { get; }
    bool IsEnhanced { get; }
}
