/*
 * Gives a bandit fixed starting health and speed and answers shoot requests by firing its attack
 * animation trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class Bandit : MonoBehaviour, IShootable {

	private BanditAnimationQueue animationQueue;
	private Stats stats;
    public string Name;

    private void Awake () {
		stats = GetComponent<Stats>();
		animationQueue = GetComponent<BanditAnimationQueue>();
	}

	void Start () {
		stats.Health = 5;
		stats.Speed = 100f;
	}

    public void Shoot(Vector3 targetPosition) {
		// The target position is not used. A zero AttackAnimation means no trigger, and a non-zero
		// one skips the animation queue.
		if (stats.AttackAnimation != 0) {
			animationQueue.ForceTrigger(stats.AttackAnimation);
		}
    }
}
