/*
 * Indexes every ISkill component on the bandit by its required weapon name plus slot number. A
 * slot then resolves to the skill for the currently held weapon, falling back to a skill that
 * needs no weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(WeaponSlot))]
public class BanditSkills : MonoBehaviour {
    private WeaponSlot weaponSlot;
    Dictionary<string, ISkill> skills = new Dictionary<string, ISkill>();

    private void Awake() {
        weaponSlot = GetComponent<WeaponSlot>();
    }

    private void Start() {
        var weaponSkills = GetComponents<ISkill>();
        foreach (ISkill skill in weaponSkills) {
            // A skill with an empty RequireWeapon and slot 3, such as AirStrikeSkill, gets the key
            // "3". Two skills producing the same key make Add throw.
            skills.Add(skill.RequireWeapon + skill.Slot, skill);
        }
    }

    public ISkill GetSkill(int index) {
        string key = weaponSlot.currentWeapon.Name + index;
        if (skills.ContainsKey(key)) {
            return skills[key];
        }

        // Throws KeyNotFoundException when neither key exists; IsSkillExists checks both keys
        // first.
        return skills[index.ToString()];
    }

    public void LevelUpSkills(ISkill skillToLevel) {
        int skillSlot = skillToLevel.Slot;
        List<string> _skillsKeys = new List<string>(skills.Keys);
        foreach (string skillKey in _skillsKeys) {
            ISkill _skill = skills[skillKey];
            
            // Every skill in the slot levels up, whatever weapon it belongs to.
            if (_skill.Slot == skillSlot) {    
                _skill.LevelUp();
            }
        }
    }

    public bool IsSkillExists(int index) {
        string key = weaponSlot.currentWeapon.Name + index;
        if (skills.ContainsKey(key)) {
            return true;
        }

        if (skills.ContainsKey(index.ToString())) {
            return true;
        }

        return false;
    }
}
