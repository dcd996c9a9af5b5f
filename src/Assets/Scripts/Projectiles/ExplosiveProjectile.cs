/*
 * Flies a projectile until it either passes its range or touches a live, targetable object. It
 * then stops, plays a hit sound and starts the hit animation. CreateProjectile fills the public
 * fields, Start applies the stored velocity, and the active flag prevents a second detonation.
 * onAnimationTrigger then damages every live Enemy-layer object within the radius and spawns small
 * explosions at half damage. onAnimationEndTrigger destroys the object.
 */
using UnityEngine;

public class ExplosiveProjectile : MonoBehaviour
{

    /// <summary>
    /// Shared by every instance and cloned by Instantiate, so it must be assigned before
    /// CreateProjectile runs.
    /// </summary>
    public static GameObject projectilePrefab;

    // fields set when created
    public GameObject owner;
    public int projectileDamage;
    public float projectileRange;
    public Vector3 initialPosition;
    public Vector2 velocity;

    private Rigidbody2D _rigidbody;
    private Animator anim;
    private AudioSourceSoundsManager soundsManager;
    public AudioClip soundOnHit;
    private int hitAnimationTrigger = Animator.StringToHash("Hit");

    /// <summary>
    /// Only a default, because CreateProjectile always overwrites it.
    /// </summary>
    public int additionalSmallExplosions = 6;

    private float radius = 0.4f;
    /// <summary>
    /// Cleared by TriggerExplosion so that neither Update nor a later contact can detonate again
    /// while the animation plays.
    /// </summary>
    private bool active = true;

    private bool rangeExceeded
    {
        get
        {
            // This is straight-line distance from the spawn point, so a range of 5 is crossed once
            // the projectile is more than 5 units away in any direction.
            return Vector3.Distance(transform.position, initialPosition) > projectileRange;
        }
    }

    void Awake()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    private void Start()
    {
        _rigidbody.velocity = velocity;
        soundsManager = ReferenceManager.explosionsSoundsManager;
    }

    private void Update()
    {
        if (rangeExceeded && active)
        {
            TriggerExplosion();
        }
    }

    private void TriggerExplosion()
    {
        _rigidbody.velocity = new Vector2(0f, 0f);
        soundsManager.PlayOneShot(soundOnHit);
        anim.SetTrigger(hitAnimationTrigger);
        active = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (active)
        {
            // Expects every collider it touches to carry Stats.
            Stats stats = col.gameObject.GetComponent<Stats>();
            if (!stats.isDead && stats.isTargetable)
            {
                TriggerExplosion();
            }
        }

    }

    public void onAnimationTrigger()
    {
        // A zero cast distance turns this into an overlap test of the circle at the current
        // position, so the direction has no effect. The mask limits hits to the Enemy layer.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, radius, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));
        foreach (RaycastHit2D hit in hits)
        {
            Stats stats = hit.transform.gameObject.GetComponent<Stats>();
            if (!stats.isDead && stats.isTargetable)
            {
                ActivateAction.Hit(hit.transform.gameObject, projectileDamage, owner);
            }
        }
        // Nothing in this class calls this method; it relies on TriggerExplosion having already
        // stopped the projectile.
        for (int i = 0; i < additionalSmallExplosions; i++)
        {
            // Integer division rounds down, so damage 25 gives each small explosion 12.
            SmallExplosiveProjectile.CreateObject(owner, transform.position, projectileDamage/2);
        }
    }

    public void onAnimationEndTrigger()
    {
        Destroy(gameObject);
    }

    public static ExplosiveProjectile CreateProjectile(GameObject owner, Vector3 position, Vector2 velocity, int damage, float range, int additionalSmallExplosions)
    {
        // Create the projectile
        GameObject projectileObj = Instantiate(projectilePrefab);
        ExplosiveProjectile projectile = projectileObj.gameObject.GetComponent<ExplosiveProjectile>();

        // Give the projectile its properties
        projectile.transform.position = position;
        projectile.velocity = velocity;
        projectile.projectileDamage = damage;
        projectile.projectileRange = range;
        projectile.additionalSmallExplosions = additionalSmallExplosions;
        // Set to the spawn position so that range is measured from where the projectile appeared.
        projectile.initialPosition = position;
        projectile.owner = owner;

        return projectile;
    }
}
