/*
 * Counts down named skill cooldowns each frame and drops a name once its time runs out. A name's
 * presence in the dictionary is what marks the skill as on cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

public class BanditSkillCooldowns : MonoBehaviour {

    private Dictionary<string, float> skillsOnCooldown = new Dictionary<string, float>();
    void Update () {
        if (skillsOnCooldown.Count == 0) { return; }

        // Keys are copied first because the loop writes to and removes from the dictionary it
        // reads.
        List<string> keys = new List<string>(skillsOnCooldown.Keys);
        foreach(string skillKey in keys)  {
            float _cooldown = skillsOnCooldown[skillKey] - Time.deltaTime;
            if (_cooldown > 0) {
                skillsOnCooldown[skillKey] = _cooldown;
            } else {
                skillsOnCooldown.Remove(skillKey);
            }
        }
    }

    public bool IsOnCooldown(string name) {
        return skillsOnCooldown.ContainsKey(name);
    }

    public float GetRemainingTime(string name) {
        return IsOnCooldown(name) ? skillsOnCooldown[name] : 0f;
    }

    public void SetCooldown(string name, float time) {
        // Add throws if the name is already present, so callers must check IsOnCooldown first.
        skillsOnCooldown.Add(name, time);
    }
}
