/*
 * Flies an enemy arrow that damages the first thing it touches and is destroyed at once, or is
 * destroyed when it passes its range. CreateProjectile fills the fields of a new prefab instance,
 * Start sets the velocity, and Update checks the distance from the spawn point.
 */
using UnityEngine;

public class EnemyArrowProjectile : MonoBehaviour
{

    private Rigidbody2D _rigidbody;

    public GameObject owner;
    public int projectileDamage;
    public float projectileRange;
    public Vector3 initialPosition;
    public Vector2 velocity;
    public static GameObject projectilePrefab;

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

    void Start()
    {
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
        // There is no Stats or state check: whatever collider triggers the arrow receives the hit,
        // and the arrow never pierces.
        ActivateAction.Hit(col.gameObject, projectileDamage, owner);
        Destroy(gameObject);

    }

    public static EnemyArrowProjectile CreateProjectile(GameObject owner, Vector3 position, Vector2 velocity, int damage, float range)
    {
        GameObject projectile = Instantiate(projectilePrefab);
        EnemyArrowProjectile projectileScript = projectile.gameObject.GetComponent<EnemyArrowProjectile>();
        projectileScript.transform.position = position;
        projectileScript.velocity = velocity;
        projectileScript.projectileDamage = damage;
        projectileScript.projectileRange = range;
        projectileScript.initialPosition = position;
        projectileScript.owner = owner;
        return projectileScript;
    }
}
