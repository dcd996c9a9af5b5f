/*
 * Thrown at the given velocity, the spear hits the first object its trigger touches without
 * checking Stats. It then stops, animates and is destroyed 0.7 seconds later. Before any contact,
 * Update removes it once it is farther than projectileRange from where it spawned.
 */
using UnityEngine;

public class SkeletonKingSpearProjectile : MonoBehaviour
{

    public static GameObject projectilePrefab;

    // fields set when created
    public GameObject owner;
    public int projectileDamage;
    public float projectileRange;
    public Vector3 initialPosition;
    public Vector2 velocity;

    private readonly int _hitAnimationTrigger = Animator.StringToHash("Hit");

    private Animator _anim;
    private Rigidbody2D _rigidbody;
    /// <summary>
    /// Guards against repeat hits: once it is true, every later trigger contact returns at once.
    /// </summary>
    private bool _hit;

    private bool rangeExceeded
    {
        get
        {
            // Distance is measured in any direction from the spawn point.
            return Vector3.Distance(transform.position, initialPosition) > projectileRange;
        }
    }

    void Awake()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
        _anim = gameObject.GetComponent<Animator>();
    }

    private void Start()
    {
        _rigidbody.velocity = velocity;
    }

    private void Update()
    {
        if (rangeExceeded)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (_hit) return;
        _hit = true;
        // Zeroing the velocity keeps the spear at the contact point, so the range check no longer
        // fires during the delay.
        _rigidbody.velocity = new Vector2(0f, 0f);
        ActivateAction.Hit(col.gameObject, projectileDamage, owner); // Activate other scripts on target
        _anim.SetTrigger(_hitAnimationTrigger);
        // The 0.7 second delay leaves time for the hit animation before removal.
        Destroy(gameObject, 0.7f);
    }


    public static SkeletonKingSpearProjectile CreateProjectile(GameObject owner, Vector3 position, Vector2 velocity, int damage, float range)
    {
        // Create the projectile
        GameObject projectileObj = Instantiate(projectilePrefab);
        SkeletonKingSpearProjectile projectile = projectileObj.gameObject.GetComponent<SkeletonKingSpearProjectile>();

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
