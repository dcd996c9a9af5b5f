/*
 * Moves an air-strike shell diagonally down and to the right until it passes a goal x or y,
 * hitting living, targetable objects it passes through on the way. CreateAirStrikeProjectile
 * instantiates the shared prefab and fills position, goal, damage and owner before Start sets the
 * velocity. Once past the goal, Update stops the shell, turns off its damage and starts the Hit
 * animation; OnHitAnimationTrigger then destroys it.
 */
using UnityEngine;

public class AirStrikeProjectile : MonoBehaviour
{

    private Animator anim;
    private int hitTrigger = Animator.StringToHash("Hit");
    private Rigidbody2D _rigidbody;

    public static GameObject airStrikeProjectilePrefab;
    public GameObject owner;
    public int projectileDamage;
    public Vector3 projectileHitPosition;

    private bool effective = true;

    /// <summary>
    /// True once either bound is passed; with velocity (25, -25), x rises while y falls, so
    /// whichever bound is reached first ends the flight.
    /// </summary>
    private bool reachedHitPositionBound
    {
        get
        {
            return transform.position.x >= projectileHitPosition.x || transform.position.y <= projectileHitPosition.y;
        }
    }

    void Awake()
    {
        anim = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
    }

	void Start ()
    {
        _rigidbody.velocity = new Vector3(25, -25);
	}
	
	void Update ()
    {
        if(reachedHitPositionBound)
        {
            effective = false;
            anim.SetTrigger(hitTrigger);
            _rigidbody.velocity = new Vector3(0, 0);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (effective)
        {
            // Reads Stats from every collider it touches before checking its state.
            Stats colStats = col.gameObject.GetComponent<Stats>();
            if (!colStats.isDead && colStats.isTargetable)
            {
                ActivateAction.Hit(col.gameObject, projectileDamage, owner);
            }
        }
    }
    
    void OnHitAnimationTrigger()
    {
        Destroy(gameObject);
    }

    public static AirStrikeProjectile CreateAirStrikeProjectile(GameObject owner, Vector3 position, Vector3 hitPosition, int damage)
    {
        GameObject projectile = Instantiate(airStrikeProjectilePrefab);
        AirStrikeProjectile projectileScript = projectile.gameObject.GetComponent<AirStrikeProjectile>();
        projectileScript.transform.position = position;
        projectileScript.projectileHitPosition = hitPosition;
        projectileScript.projectileDamage = damage;
        projectileScript.owner = owner;
        return projectileScript;
    }
}
