/*
 * Shoots an arrow right at a fixed speed of 25 through every live, targetable object in its path
 * until it passes its range. After each hit its damage is divided by a divisor that grows by 0.01
 * per hit, so later targets take slightly less.
 */
using System;
using UnityEngine;

public class PiercingArrowProjectile : MonoBehaviour
{

    public static GameObject projectilePrefab;

    // fields set when created
    public GameObject owner;
    public int projectileDamage;
    public float projectileRange;
    public Vector3 initialPosition;

    private Rigidbody2D _rigidbody;
    /// <summary>
    /// Fixed, so the arrow always flies right whatever way the shooter faces.
    /// </summary>
    private Vector2 velocity = new Vector2(25f, 0f);
    /// <summary>
    /// Starts at 1 and only grows, so each division removes a slightly larger share than the last.
    /// </summary>
    private float damageDegrade = 1f;
    private float damageDegradeIncremental = 0.01f;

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
        Stats stats = col.gameObject.GetComponent<Stats>();
        if (!stats.isDead && stats.isTargetable)
        {
            ActivateAction.Hit(col.gameObject, projectileDamage, owner); // Activate other scripts on target
            damageDegrade += damageDegradeIncremental;
            // Example with 100 damage: the first target takes 100, then 100/1.01 rounds to 99. The
            // second target takes 99, then 99/1.02 rounds to 97, and the third takes 97.
            projectileDamage = (int)Math.Round(projectileDamage / damageDegrade);
        }
    }


    public static PiercingArrowProjectile CreateProjectile(GameObject owner, Vector3 position, int damage, float range)
    {
        // Create the projectile
        GameObject projectileObj = Instantiate(projectilePrefab);
        PiercingArrowProjectile projectile = projectileObj.gameObject.GetComponent<PiercingArrowProjectile>();

        // Give the projectile its properties
        projectile.transform.position = position;
        projectile.projectileDamage = damage;
        projectile.projectileRange = range;
        projectile.initialPosition = position;
        projectile.owner = owner;

        return projectile;
    }
}
