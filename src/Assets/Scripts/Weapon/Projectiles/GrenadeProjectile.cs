/*
 * Throws a plain grenade, from one of two prefabs, to a target point and damages live, targetable
 * enemies within 0.5 of where it lands.
 */
using UnityEngine;

public class GrenadeProjectile : MonoBehaviour, IExplodable
{
	public GameObject owner;
	public Vector3 targetPosition;
	
	public int damage;
	
	public static GameObject grenadePrefab;
	public static GameObject launchedGrenadePrefab;
	
	private ThrowSimulation throwSimulation;
	private Animator anim;
	/// <summary>
	/// Applied to the Animator in Awake, which runs during Instantiate before CreateGrenade could
	/// change it, so the value stored on the chosen prefab is the one used.
	/// </summary>
	public int grenadeAnimationIndex;
	private float radius = 0.5f;
	
	private RaycastHit2D[] enemies;
	
	private int boomTrigger = Animator.StringToHash("Boom");
	
	private int animationIndex = Animator.StringToHash("AnimationIndex");
	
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
	
	public static GrenadeProjectile CreateGrenade(GameObject owner, Vector3 position, Vector3 targetPosition, int damage, bool isLaunched)
	{
		// isLaunched picks launchedGrenadePrefab, otherwise grenadePrefab is used; whichever is
		// picked must already be assigned.
		GameObject go = isLaunched ? Instantiate(launchedGrenadePrefab) : Instantiate(grenadePrefab);
		GrenadeProjectile grenade = go.gameObject.GetComponent<GrenadeProjectile>();
		
		grenade.transform.position = position;
		grenade.targetPosition = targetPosition;
		grenade.damage = damage;
		
		grenade.owner = owner;
		
		return grenade;
	}
	
	public void Explode()
	{
		anim.SetTrigger(boomTrigger);
		
		// Zero cast distance makes this an overlap test of the circle at the landing point,
		// limited to the Enemy layer.
		enemies = Physics2D.CircleCastAll(transform.position, radius, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));
		
		foreach (RaycastHit2D enemy in enemies) {
			Stats enemyStats = enemy.transform.gameObject.GetComponent<Stats>();
			
			if (!enemyStats.isDead && enemyStats.isTargetable) {
				ActivateAction.Hit(enemy.transform.gameObject, damage, owner);
			}
		}
	}
	
	public void onExplosionEndTrigger() {
		Destroy(gameObject);
	}
}
