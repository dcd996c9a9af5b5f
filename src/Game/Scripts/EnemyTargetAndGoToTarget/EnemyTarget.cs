/*
 * Holds an enemy's current target object and a snapshot of its position, and answers whether that
 * position lies to the left, to the right or within reach. Setting target, calling
 * SetTargetPosition or calling Remove raises OnEnemyTargetUpdated, which movement code uses to
 * restart or stop; the first two also reset the reached cache. UpdateTargetPosition refreshes the
 * snapshot from the target's transform without resetting the cache.
 */
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class EnemyTarget : MonoBehaviour {
    private Stats stats;
    private GameObject _target;

    public GameObject target {
        get {
            return _target;
        }
        set {
            _target = value;
            UpdateLocalVariables();
        }
    }

    private Transform targetTransform;

    private Vector3 targetPosition;

    public bool isOnTheLeft
    {
        get
        {
            return (targetPosition.x < _transform.position.x);
        }
    }

    public bool isOnTheRight
    {
        get
        {
            return (targetPosition.x > _transform.position.x);
        }
    }

    private bool isReachedCached = false;
    
    // cached
    public bool isReached
    {
        get
        {
            if (isReachedCached)
            {
                return isReachedCached;
            }

            float distanceBetween = _transform.position.x - targetPosition.x;

            // Reach is tested on x only, as |dx| < range. Example: enemy x 3.0, target x 3.5 and
            // range 0.6 give 0.5 < 0.6, so the target is reached. Once true, the result stays
            // cached until a reset, even if the target moves.
            isReachedCached = (distanceBetween < 0 ? distanceBetween * -1 : distanceBetween) < range;

            return isReachedCached;
        }      
    }

    private float range;

    public bool exists
    {
        get
        {
            return _target != null;
        }
    }

    private Transform _transform;
  
    public event EnemyTargetUpdated OnEnemyTargetUpdated;

    public delegate void EnemyTargetUpdated();

    private void Awake()
    {
        stats = GetComponent<Stats>();
        _transform = transform;
    }

    public void Remove()
    {
        _target = null;

        if (OnEnemyTargetUpdated != null)
        {
            OnEnemyTargetUpdated();
        }
    }

    public void UpdateLocalVariables()
    {
        // Range is copied from Stats here, so later changes to Stats.Range take effect only when
        // the target is set again.
        range = stats.Range;
        targetTransform = _target.transform;
        targetPosition = targetTransform.position;

        isReachedCached = false;

        if (OnEnemyTargetUpdated != null)
        {
            OnEnemyTargetUpdated();
        }
    }

    public void UpdateTargetPosition()
    {
        targetPosition = targetTransform.position;
    }
    
    public void SetTargetPosition(Vector3 newTargetPosition)
    {
        targetPosition = newTargetPosition;

        isReachedCached = false;

        if (OnEnemyTargetUpdated != null)
        {
            OnEnemyTargetUpdated();
        }
    }
}
