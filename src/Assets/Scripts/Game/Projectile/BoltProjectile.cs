/*
 * Fires a bolt in a straight line that damages living, targetable objects and may pierce them.
 * CreateProjectile instantiates the shared prefab and sets its sorting layer and fields, Start
 * applies the velocity, and Update destroys the bolt once it is past its range.
 */
using UnityEngine;

public class BoltProjectile : MonoBehaviour
{

    private Rigidbody2D _rigidbody;

    public GameObject owner;
    public int projectileDamage;
    public float projectileRange;
    public float projectilePierceChance;
    public Vector3 initialPosition;
    public Vector2 velocity;
    public static GameObject projectilePrefab;

    private bool rangeExceeded
    {
        get
        {
            // Range is a radius around the spawn point, not a path length; a bolt that has moved 4
            // right and 3 up is 5 units away.
            return Vector3.Distance(transform.position, initialPosition) > projectileRange;
        }
    }

    void Awake()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        // Velocity is applied in Start, not in the factory: Awake runs during Instantiate, while
        // Start runs later, after the factory has stored the velocity.
        _rigidbody.velocity = velocity;
    }

    void Update()
    {

        if (rangeExceeded)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Stats colStats = col.gameObject.GetComponent<Stats>();
        if (!colStats.isDead && colStats.isTargetable)
        {
            ActivateAction.Hit(col.gameObject, projectileDamage, owner);
            // Damage is applied first in either case; only a failed pierce roll removes the bolt.
            if (RandomChance.isFailure(projectilePierceChance))
            {
                Destroy(gameObject);
            }
        }
    }

    public static BoltProjectile CreateProjectile(GameObject owner, Vector3 position, Vector2 velocity, int damage, float range, float pierceChance, string projectileLayerName)
    {
        GameObject projectile = Instantiate(projectilePrefab);
        BoltProjectile projectileScript = projectile.gameObject.GetComponent<BoltProjectile>();
        Renderer renderer = projectile.gameObject.GetComponent<Renderer>();
        renderer.sortingLayerName = projectileLayerName;
        projectileScript.transform.position = position;
        projectileScript.velocity = velocity;
        projectileScript.projectileDamage = damage;
        projectileScript.projectileRange = range;
        projectileScript.projectilePierceChance = pierceChance;
        projectileScript.initialPosition = position;
        projectileScript.owner = owner;
        return projectileScript;
    }
}
