/*
 * Walks an enemy horizontally toward its EnemyTarget. It subscribes to OnEnemyTargetUpdated: each
 * update either turns the enemy to face the target, records direction and speed and re-arms
 * movement, or stops it when the target is gone. Update then moves the enemy each frame at speed /
 * 75 units per second until the target counts as reached, pausing while dead or stunned. The Move
 * animation bool is written only when its value changes.
 */
using UnityEngine;

/*
    Enemies use this to go toward
    The target that they are given to
    They move, but they won't go to a non existing target.
    They also will look forward to the target.
    They will stop if they see there is no valid target.
*/

[RequireComponent(typeof(FacingDirection))]
[RequireComponent(typeof(Stats))]
[RequireComponent(typeof(EnemyTarget))]
public class GoToTarget : MonoBehaviour
{
    private EnemyTarget enemyTarget;
    private FacingDirection facingDirection;
    private Stats stats;
    private Animator anim;
    public bool haveAnimationBoolean = true;
    private readonly int moveAnimationBoolean = Animator.StringToHash("Move");

    private Rigidbody2D _rigidbody2D;
    private Transform _transform;

    private bool currentAnimationBoolean;
    private Vector3 _currentPosition;
    private float speed;
    private int _directionIndex;
    /// <summary>
    /// Starts true, so nothing moves until the first target update re-arms movement.
    /// </summary>
    private bool currentEnemyReached = true;

    private bool amIFacingTarget
    {
        get
        {
            return (enemyTarget.isOnTheLeft && facingDirection.facingLeft ||
                enemyTarget.isOnTheRight && facingDirection.facingRight);
        }
    }

    private bool canIMove
    {
        get
        {
            return !(stats.isDead || stats.isStunned);
        }
    }

    private void Awake()
    {
        enemyTarget = GetComponent<EnemyTarget>();
        facingDirection = GetComponent<FacingDirection>();
        stats = GetComponent<Stats>();
        anim = GetComponent<Animator>();
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _transform = GetComponent<Transform>();

        enemyTarget.OnEnemyTargetUpdated += OnEnemyTargetUpdated;
    }

    private void Start()
    {
        if (haveAnimationBoolean) currentAnimationBoolean = anim.GetBool(moveAnimationBoolean);
        speed = stats.Speed;
    }

    private void Update()
    {
        if (currentEnemyReached) return;

        if (enemyTarget.isReached)
        {
            currentEnemyReached = true;
            Stop();
        }
        else if (canIMove)
        {
            Move();
        }
        else
        {
            // While dead or stunned, the enemy stops but stays armed, so it walks on again once it
            // is able.
            Stop();
        }
    }

    private void OnEnemyTargetUpdated()
    {
        if (!enemyTarget.exists)
        {
            currentEnemyReached = true;
            Stop();
            return;
        }

        if (!amIFacingTarget)
        {
            facingDirection.Change();
        }

        // Direction and speed are recorded here, so a later change to Stats.Speed or facing
        // applies only after the next target update.
        _directionIndex = facingDirection.directionIndex;
        speed = stats.Speed;
        currentEnemyReached = false;
    }

    public void Move()
    {
        _currentPosition = _transform.position;

        // Example: speed 150 gives 150 / 75 = 2 units per second, about 0.033 units per frame at
        // 60 fps, multiplied by the direction index.
        _rigidbody2D.MovePosition(new Vector2(
            _currentPosition.x + _directionIndex * speed / 75 * Time.deltaTime,
            _currentPosition.y
        ));

        if (haveAnimationBoolean && !currentAnimationBoolean)
        {
            currentAnimationBoolean = true;
            anim.SetBool(moveAnimationBoolean, currentAnimationBoolean);
        }
    }

    public void Stop()
    {
        if (haveAnimationBoolean && currentAnimationBoolean)
        {
            currentAnimationBoolean = false;
            anim.SetBool(moveAnimationBoolean, currentAnimationBoolean);
        }
    }
}
