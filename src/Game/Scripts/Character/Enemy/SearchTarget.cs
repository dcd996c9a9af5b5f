using UnityEngine;

/*
    This is searches for target to attack
    Like 100 units forward and backwards.
    Should attack the target in this range if there's one.
    These range only changes with enemy movement.
*/

public class SearchTarget : MonoBehaviour {
    
    private int layerMask;

	void Start () {
        // Only the Bandit and Cart layers are hit by the linecasts.
        layerMask = (1 << LayerMask.NameToLayer("Bandit"));
        layerMask |= (1 << LayerMask.NameToLayer("Cart"));
    }
	
    public GameObject Search()
    {
        GameObject target = null;

        RaycastHit2D[] hits;

        float range = transform.position.x + 100;

        Vector2 lineTarget = new Vector2(range, transform.position.y);

        hits = Physics2D.LinecastAll(transform.position, lineTarget, layerMask);

        // The search looks 100 units to the right first, and looks left only if nothing at all was
        // hit on the right.
        if (hits.Length == 0)
        {
            lineTarget = new Vector2(transform.position.x - 100, transform.position.y);
            hits = Physics2D.LinecastAll(transform.position, lineTarget, layerMask);
        }

        if (hits.Length != 0)
        {
            // The first hit that is not dead is returned. Every hit must have Stats. If all
            // right-side hits are dead, the result is null.
            foreach (RaycastHit2D hit in hits)
            {
                target = hit.transform.gameObject;

                if (target.GetComponent<Stats>().isDead)
                {
                    continue;
                }

                return target;
            }
        }

        return null;
    }
}
