/*
 * Throws a flashbang to a target point. On landing it drops 0.5, then hits and stuns every live,
 * targetable enemy within a radius of 2. It removes itself when onExplosionEndTrigger is called.
 * CreateObject sets the fields after Instantiate, which is why the throw starts in Start rather
 * than Awake.
 */
using UnityEngine;

public class FlashbangProjectile : MonoBehaviour, IExplodable
{
	public GameObject owner;
	public Vector3 targetPosition;
	
	public int damage;
	public float duration;
	
	/// <summary>
	/// Must be set before CreateObject runs, as each flashbang is cloned from it.
	/// </summary>
	public static GameObject flashbangPrefab;
	
	private ThrowSimulation throwSimulation;
	private Animator anim;
	private float radius = 2f;
	
	private RaycastHit2D[] enemies;
	
	private int boomTrigger = Animator.StringToHash("Boom");
	
	void Awake()
	{
		anim = GetComponent<Animator>();
		throwSimulation = GetComponent<ThrowSimulation>();
	}
	
	void Start()
	{
		throwSimulation.ThrowToTarget(targetPosition);
	}
	
	public static FlashbangProjectile CreateObject(GameObject owner, Vector3 position, Vector3 targetPosition, int damage, float duration)
	{
		GameObject go = Instantiate(flashbangPrefab);
		FlashbangProjectile obj = go.gameObject.GetComponent<FlashbangProjectile>();
		
		obj.transform.position = position;
		obj.targetPosition = targetPosition;
		obj.damage = damage;
		obj.duration = duration;
		
		obj.owner = owner;
		
		return obj;
	}
	
	public void Explode()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f);
		
		anim.SetTrigger(boomTrigger);
		
		enemies = Physics2D.CircleCastAll(transform.position, radius, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));
		
		foreach (RaycastHit2D enemy in enemies) {
			Stats enemyStats = enemy.transform.gameObject.GetComponent<Stats>();
			
			if (!enemyStats.isDead && enemyStats.isTargetable) {
				ActivateAction.Hit(enemy.transform.gameObject, damage, owner);
				// The stun length is the duration passed to CreateObject, the same for every enemy
				// caught.
				ActivateAction.Stun(enemy.transform.gameObject, duration);
			}
		}
	}
	
	public void onExplosionEndTrigger() {
		Destroy(gameObject);
	}
}
