/*
 * Moves at the given velocity until it touches a live, targetable object. There it stops, deals
 * its damage at once and plays the slash animation; onAnimationEndTrigger then destroys it. If it
 * passes its range without a hit it is destroyed immediately, and the active flag limits it to a
 * single hit.
 */
using UnityEngine;

public class SlashingProjectile : MonoBehaviour
{

    public static GameObject projectilePrefab;

    // fields set when created
    public GameObject owner;
    public int projectileDamage;
    public float projectileRange;
    public Vector3 initialPosition;
    public Vector2 velocity;

    private Rigidbody2D _rigidbody;
    private Animator anim;

    /// <summary>
    /// Cleared on the first hit. After that, later contacts are ignored and the range check is
    /// turned off.
    /// </summary>
    private bool active = true;

    private int slashAnimationTrigger = Animator.StringToHash("Slash");

    private bool rangeExceeded
    {
        get
        {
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
    }

    private void Update()
    {
        if (rangeExceeded && active)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (active)
        {
            Stats stats = col.gameObject.GetComponent<Stats>();
            // Expects the touched collider to carry Stats. Dead or untargetable objects are passed
            // through without stopping.
            if (!stats.isDead && stats.isTargetable)
            {
                // Stopped before the slash animation so that it plays where the target was hit.
                _rigidbody.velocity = new Vector2(0f, 0f);
                ActivateAction.Hit(col.gameObject, projectileDamage, owner); // Activate other scripts on target
                anim.SetTrigger(slashAnimationTrigger);
                active = false;
            }
        }
    }

    /// <summary>
    /// After a hit, this is the only path in the class that removes the projectile.
    /// </summary>
    public void onAnimationEndTrigger()
    {
        Destroy(gameObject);
    }

    public static SlashingProjectile CreateProjectile(GameObject owner, Vector3 position, Vector2 velocity, int damage, float range)
    {
        // Create the projectile
        GameObject projectileObj = Instantiate(projectilePrefab);
        SlashingProjectile projectile = projectileObj.gameObject.GetComponent<SlashingProjectile>();

        // Give the projectile its properties
        projectile.transform.position = position;
        projectile.velocity = velocity;
        projectile.projectileDamage = damage;
        projectile.projectileRange = range;
        projectile.initialPosition = position;
        projectile.owner = owner;

        return projectile;
    }
}
