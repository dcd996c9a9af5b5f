/*
 * Throws a grenade to a target point, then damages live, targetable enemies near where it lands
 * and scatters small explosives. CreateGrenade clones the shared prefab and fills its fields.
 * Awake runs inside that Instantiate call, before those fields are set, so the throw is started in
 * Start, once targetPosition is in place.
 */
using UnityEngine;

public class ClusterGrenadeProjectile : MonoBehaviour, IExplodable
{
	public GameObject owner;
	public Vector3 targetPosition;

	public int damage;
	public int additionalGrenades;
	
	/// <summary>
	/// Must be assigned before CreateGrenade is called, since every grenade is cloned from it.
	/// </summary>
	public static GameObject launchedGrenadePrefab;
	
	private ThrowSimulation throwSimulation;
	private Animator anim;
	private float radius = 0.5f;
	
	private RaycastHit2D[] enemies;
	
	private int boomTrigger = Animator.StringToHash("Boom");
	
	private int animationIndex = Animator.StringToHash("AnimationIndex");
	private int grenadeAnimationIndex = 1;
	
	void Awake()
	{
		anim = GetComponent<Animator>();
		throwSimulation = GetComponent<ThrowSimulation>();
		
		anim.SetInteger(animationIndex, grenadeAnimationIndex);
	}
	
	void Start()
	{
		throwSimulation.ThrowToTarget(targetPosition);
	}
	
	public static ClusterGrenadeProjectile CreateGrenade(GameObject owner, Vector3 position, Vector3 targetPosition, int damage, int additionalGrenades)
	{
		GameObject go = Instantiate(launchedGrenadePrefab);
		ClusterGrenadeProjectile grenade = go.gameObject.GetComponent<ClusterGrenadeProjectile>();
		
		grenade.transform.position = position;
		grenade.targetPosition = targetPosition;
		grenade.damage = damage;
		grenade.additionalGrenades = additionalGrenades;
		
		grenade.owner = owner;
		
		return grenade;
	}
	
	public void Explode()
	{
		anim.SetTrigger(boomTrigger);
		
		// A cast with zero distance only tests the circle at the current position, and the mask
		// limits hits to the Enemy layer.
		enemies = Physics2D.CircleCastAll(transform.position, radius, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));
		
		foreach (RaycastHit2D enemy in enemies) {
			Stats enemyStats = enemy.transform.gameObject.GetComponent<Stats>();
			
			if (!enemyStats.isDead && enemyStats.isTargetable) {
				ActivateAction.Hit(enemy.transform.gameObject, damage, owner);
			}
		}
		
		Vector3 spawnPosition = new Vector3(transform.position.x, transform.position.y + 0.25f);
		
		for (int i = 0; i < additionalGrenades; i++) {
			// Each small explosive gets half the damage by integer division, so 25 gives 12
			// apiece.
			SmallExplosiveProjectile.CreateObject(owner, spawnPosition, damage / 2);
		}
	}
	
	public void onExplosionEndTrigger() {
		Destroy(gameObject);
	}
}
