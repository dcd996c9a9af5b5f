/*
 * Sends a hammer right at a fixed speed and damages every live, targetable object it passes. Once
 * it is farther than its range from the spawn point it reverses, and it is destroyed when it
 * returns behind the spawn x. On the way back it moves to the "Projectile Back" sorting layer and
 * mirrors horizontally. onAnimationTrigger adds a small area hit that both damages nearby
 * Enemy-layer objects and stuns them for stunDuration.
 */
using UnityEngine;

public class FlyingHammerProjectile : MonoBehaviour
{

    public static GameObject projectilePrefab;

    // fields set when created
    public GameObject owner;
    public int projectileDamage;
    public float projectileRange;
    public float stunDuration;
    public Vector3 initialPosition;

    private Rigidbody2D _rigidbody;
    private Renderer rendr;

    private int projectileMinDamage = 10;
    /// <summary>
    /// Fixed rather than passed in, so the hammer always starts moving right.
    /// </summary>
    private Vector2 velocity = new Vector2(10f, 0f);

    private int additionalDamage = 10;
    private float additionalDamageRadius = 0.75f;

    /// <summary>
    /// Becomes true once, and the checks in Update then make the turn happen only once.
    /// </summary>
    private bool goingBack = false;

    private bool rangeExceeded
    {
        get
        {
            return Vector3.Distance(transform.position, initialPosition) > projectileRange;
        }
    }
    private bool getBackRangeExceeded
    {
        get
        {
            // Only meaningful on the return leg: while heading left, the hammer is destroyed as
            // soon as it crosses back past the spawn x.
            return transform.position.x < initialPosition.x;
        }
    }

    void Awake()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
        rendr = gameObject.GetComponent<Renderer>();
    }

    private void Start()
    {
         _rigidbody.velocity = velocity;
    }

    private void Update()
    {
        if (!goingBack && rangeExceeded)
        {
            goingBack = true;
            // Negating the current velocity keeps the speed, so (10, 0) becomes (-10, 0).
            _rigidbody.velocity = -1f * _rigidbody.velocity;
            rendr.sortingLayerName = "Projectile Back";
            // Mirrors the sprite to face the return direction.
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        if (goingBack && getBackRangeExceeded)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // There is no active flag, so the same target can be hit once going out and again coming
        // back.
        Stats stats = col.gameObject.GetComponent<Stats>();
        if (!stats.isDead && stats.isTargetable)
        {
            // The integer Random.Range excludes its maximum, so damage 30 rolls 10 to 29.
            ActivateAction.Hit(col.gameObject, Random.Range(projectileMinDamage, projectileDamage), owner); // Activate other scripts on target
        }
    }

    public void onAnimationTrigger()
    {
        // The zero-distance cast acts as an overlap of a 0.75 radius circle at the hammer's
        // position, limited to the Enemy layer.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, additionalDamageRadius, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));
        foreach (RaycastHit2D hit in hits)
        {
            Stats stats = hit.transform.gameObject.GetComponent<Stats>();
            if (!stats.isDead && stats.isTargetable)
            {
                ActivateAction.Hit(hit.transform.gameObject, additionalDamage, owner);
                ActivateAction.Stun(hit.transform.gameObject, stunDuration);
            }
        }
    }


    public static FlyingHammerProjectile CreateProjectile(GameObject owner, Vector3 position, int damage, float range, float duration)
    {
        // Create the projectile
        GameObject projectileObj = Instantiate(projectilePrefab);
        FlyingHammerProjectile projectile = projectileObj.gameObject.GetComponent<FlyingHammerProjectile>();

        // Give the projectile its properties
        projectile.transform.position = position;
        projectile.projectileDamage = damage;
        projectile.projectileRange = range;
        projectile.stunDuration = duration;
        projectile.initialPosition = position;
        projectile.owner = owner;

        return projectile;
    }
}
