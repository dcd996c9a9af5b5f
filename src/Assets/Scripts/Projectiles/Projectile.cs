/*
 * Flies at the given velocity, damages each live, targetable object it touches and is destroyed
 * after passing its range. goneThrough counts hits. Once the count reaches
 * projectileGoThroughCount, each further hit destroys the projectile unless the pierce roll
 * through RandomChance lets it continue. CreateProjectile also sets the renderer's sorting layer.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{

    public static GameObject projectilePrefab;

    // fields set when created
    public GameObject owner;
    public int projectileDamage;
    public int projectileGoThroughCount;
    public float projectileRange;
    public float projectilePierceChance;
    public Vector3 initialPosition;
    public Vector2 velocity;

    private Rigidbody2D _rigidbody;

    /// <summary>
    /// Starts at zero for each instance and only grows.
    /// </summary>
    private int goneThrough;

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
            goneThrough++;
            // Example: with a count of 2, the first hit leaves it flying. From the second hit on,
            // it is destroyed whenever RandomChance.isFailure returns true for the pierce chance.
            // With a count of 0 or 1, the first hit already rolls.
            if (projectileGoThroughCount <= goneThrough && RandomChance.isFailure(projectilePierceChance))
            {
                Destroy(gameObject);
            }
        }
    }


    public static Projectile CreateProjectile(GameObject owner, Vector3 position, Vector2 velocity, int damage, int goThroughCount, float range, float pierceChance, string projectileLayerName = "Projectile")
    {
        // Create the projectile
        GameObject projectileObj = Instantiate(projectilePrefab);
        Projectile projectile = projectileObj.gameObject.GetComponent<Projectile>();
        // Expects the prefab to carry a Renderer, whose sorting layer is set from
        // projectileLayerName.
        Renderer rendr = projectileObj.gameObject.GetComponent<Renderer>();

        // Set the layer for the projectile's rendering
        rendr.sortingLayerName = projectileLayerName;

        // Give the projectile its properties
        projectile.transform.position = position;
        projectile.velocity = velocity;
        projectile.projectileDamage = damage;
        projectile.projectileGoThroughCount = goThroughCount;
        projectile.projectileRange = range;
        projectile.projectilePierceChance = pierceChance;
        projectile.initialPosition = position;
        projectile.owner = owner;

        return projectile;
    }
}
