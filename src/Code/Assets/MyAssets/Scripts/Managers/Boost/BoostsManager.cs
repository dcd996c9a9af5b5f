using UnityEngine;

public class BoostsManager : MonoBehaviour
{
    // Temporary boosts last one wave: bandits' boosts from rewards, enemies' boosts from curses
    public void ResetBoosters()
    {
        ReferenceManager.bandit1.GetComponent<Stats>().ResetBoosts();
        ReferenceManager.bandit2.GetComponent<Stats>().ResetBoosts();
        ReferenceManager.bandit3.GetComponent<Stats>().ResetBoosts();
        ReferenceManager.bandit4.GetComponent<Stats>().ResetBoosts();
        ReferenceManager.statsGlobalBooster.ResetBooster();
    }
}
