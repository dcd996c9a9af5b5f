/*
 * Moves a drain orb to the right that feeds its necromancer: touching an object with the
 * necromancer's name calls ConsumeProjectile and removes the orb. The orb lives only while the
 * necromancer's Stats report isCasting. CreateProjectile sets the position and the necromancer
 * object before Start looks up its components.
 */
using UnityEngine;

public class NecromancerDrainProjectile : MonoBehaviour
{

    private Rigidbody2D _rigidbody;
    public static GameObject projectilePrefab;
    private NecromancerDrain necromancer;
    private Stats necromancerStats;
    public GameObject necromancerGameObject;

    void Awake()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        necromancer = necromancerGameObject.GetComponent<NecromancerDrain>();
        necromancerStats = necromancerGameObject.GetComponent<Stats>();
        // Fixed speed of 2 units per second to the right.
        _rigidbody.velocity = new Vector2(2, 0);
    }

    void Update()
    {
        if (!necromancerStats.isCasting)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Matching is by name, so any object sharing that name triggers consumption.
        if(col.gameObject.name == necromancerGameObject.name){
          necromancer.ConsumeProjectile();
          Destroy(gameObject);
        }

    }

    public static NecromancerDrainProjectile CreateProjectile(Vector3 position, GameObject necrGameObject)
    {
        GameObject projectile = Instantiate(projectilePrefab);
        NecromancerDrainProjectile projectileScript = projectile.gameObject.GetComponent<NecromancerDrainProjectile>();
        projectileScript.transform.position = position;
        projectileScript.necromancerGameObject = necrGameObject;
        return projectileScript;
    }
}
