/*
 * Holds the projectile still for 0.6 seconds after Start, then sends it at the given velocity.
 * When it touches a live, targetable object it stops, plays its hit sound and starts the hit
 * animation. onAnimationTrigger then damages every live Enemy-layer object within 0.3 units, and
 * onAnimationEndTrigger destroys it. Leaving its range destroys it with no blast, and the active
 * flag limits it to one detonation.
 */
using UnityEngine;

public class PlasmaProjectile : MonoBehaviour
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
    private AudioSourceSoundsManager soundsManager;
    public AudioClip soundOnHit;
    private int hitAnimationTrigger = Animator.StringToHash("Hit");

    private float radius = 0.3f;
    private bool active = true;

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
        // Invoke calls the method by name after the delay, so renaming StartFlying means changing
        // this string too.
        Invoke("StartFlying", 0.6f);
        soundsManager = ReferenceManager.gameSoundsManager;
    }

    private void StartFlying()
    {
        // The velocity stored by CreateProjectile takes effect only here.
        _rigidbody.velocity = velocity;
    }

    private void Update()
    {
        // Exceeding the range removes the projectile outright, with no sound or area damage.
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
            if (!stats.isDead && stats.isTargetable)
            {
                soundsManager.PlayOneShot(soundOnHit);
                _rigidbody.velocity = new Vector2(0f, 0f);
                anim.SetTrigger(hitAnimationTrigger);
                // Cleared so that later contacts during the animation are ignored.
                active = false;
            }
        }
    }

    public void onAnimationTrigger()
    {
        // The zero-distance cast tests a 0.3 unit circle at the current position against the Enemy
        // layer only; the direction has no effect.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, radius, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));
        foreach (RaycastHit2D hit in hits)
        {
            Stats stats = hit.transform.gameObject.GetComponent<Stats>();
            if (!stats.isDead && stats.isTargetable)
            {
                ActivateAction.Hit(hit.transform.gameObject, projectileDamage, owner);
            }
        }
    }

    public void onAnimationEndTrigger()
    {
        Destroy(gameObject);
    }

    public static PlasmaProjectile CreateProjectile(GameObject owner, Vector3 position, Vector2 velocity, int damage, float range)
    {
        // Create the projectile
        GameObject projectileObj = Instantiate(projectilePrefab);
        PlasmaProjectile projectile = projectileObj.gameObject.GetComponent<PlasmaProjectile>();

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
