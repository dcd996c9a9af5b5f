/*
 * Finds enemies with a circle cast around the world origin and kills every one that is alive,
 * targetable and not a boss, after reporting the use to analytics.
 */
using UnityEngine;

public class ConsumableKillAll : MonoBehaviour, IConsumable
{
    private const float Radius = 10.0f;

    public void Activate()
    {
        AnalyticsCustomEvents.ConsumableActivatedEvent("killAll");

		// A cast distance of 0 turns this into an overlap test of radius 10 at (0, 0), limited to
		// the "Enemy" layer.
		RaycastHit2D[] hits = Physics2D.CircleCastAll(new Vector2(0.0f, 0.0f), Radius, Vector2.left, 0.0f, 1 << LayerMask.NameToLayer("Enemy"));
		foreach(var hit in hits){
            Stats stats = hit.transform.gameObject.GetComponent<Stats>();
			if (!stats.isDead && stats.isTargetable && !stats.Boss){
				// Health + 1 always exceeds the remaining health; for example, 30 health takes 31
				// damage.
				ActivateAction.Hit(hit.transform.gameObject, stats.Health + 1, gameObject);
			}
		}	
    }
}
