/*
 * Awards experience when its object is killed: a shared amount through ShareExperience and a
 * separate amount given to the killer.
 */
using UnityEngine;

public class ExperieceOnKill : MonoBehaviour, IKillable
{
    private ExperienceManager experienceManager;
    public int sharedExperiece;
    public int giveExperiece = 1;

	void Start ()
    {
        experienceManager = ReferenceManager.experienceManager;
    }

    public void Kill(GameObject killer)
    {
        // Kill can arrive before Start has run, so the manager is fetched here as well.
        if (experienceManager == null)
        {
            experienceManager = ReferenceManager.experienceManager;
        }
        experienceManager.ShareExperience(sharedExperiece);
        experienceManager.GiveExperience(killer, giveExperiece);
    }
}
