/*
 * Routes experience to bandits registered by game object: to one bandit if it is known, otherwise
 * the full amount to every registered bandit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExperienceManager : MonoBehaviour
{
    Dictionary<GameObject, BanditExperience> bandits = new Dictionary<GameObject, BanditExperience>();

    public void Register(GameObject bandit, BanditExperience expObject)
    {
        // Dictionary.Add throws on a duplicate key, so each bandit object can be registered only
        // once.
        bandits.Add(bandit, expObject);
    }
    public void ShareExperience(int exp)
    {
        if(exp < 0) return;
        foreach (KeyValuePair<GameObject, BanditExperience> entry in bandits)
        {
            entry.Value.GiveExp(exp);
        }
    }

    public void GiveExperience(GameObject bandit, int exp)
    {
        if (bandits.ContainsKey(bandit))
            bandits[bandit].GiveExp(exp);
        else
            ShareExperience(exp);
    }
}
