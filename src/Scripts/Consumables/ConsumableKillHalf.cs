/*
 * Runs the same origin-centred enemy circle cast as a kill-all but walks the hits with a skip
 * flag, so each kill makes the loop pass over the next hit. It kills roughly every other eligible
 * enemy.
 */
using UnityEngine;

public class ConsumableKillHalf : MonoBehaviour, IConsumable
{
    private const float Radius = 10.0f;
    /// <summary>
    /// Set after each kill so that the following hit is passed over; reset at the start of Activate
    /// so that a previous run cannot carry over.
    /// </summary>
    private bool _shouldSkip = false;

    public void Activate()
    {
        AnalyticsCustomEvents.ConsumableActivatedEvent("killHalf");

        _shouldSkip = false;
		RaycastHit2D[] hits = Physics2D.CircleCastAll(new Vector2(0.0f, 0.0f), Radius, Vector2.left, 0.0f, 1 << LayerMask.NameToLayer("Enemy"));
		foreach(var hit in hits){
            // Hits A (eligible), B, C (eligible), D give: A killed, B skipped, C killed, D
            // skipped. An ineligible hit does not set the flag, so the hit after it is still
            // checked.
            if (_shouldSkip)
            {
                _shouldSkip = false;
                continue;
            }
            Stats stats = hit.transform.gameObject.GetComponent<Stats>();
			if (!stats.isDead && stats.isTargetable && !stats.Boss){
				ActivateAction.Hit(hit.transform.gameObject, stats.Health + 1, gameObject);
                _shouldSkip = true;
			}

		}
    }
}
