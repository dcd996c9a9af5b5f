/*
 * Throws a grenade that bursts on landing, leaves a fire that shrinks and then goes out, and
 * scatters small explosives. Explode deals the burst damage, then schedules MakeFireSmall after
 * half of fireDuration. That method halves fireDamage and schedules DestroyFire after the other
 * half. For fireDuration 6 and fireDamage 10, fire hits do 10 until 3 s and 5 until 6 s, and then
 * the object is destroyed. Each onFireTrigger call hits at the current fireDamage over the wider
 * fire radius.
 */
using UnityEngine;

public class ClusterNapalmGrenadeProjectile : MonoBehaviour, IExplodable
{
	public GameObject owner;
	public Vector3 targetPosition;

	public int damage;
	public int additionalGrenades;
	public int fireDamage;
	public float fireDuration;
	
	public static GameObject launchedGrenadePrefab;
	
	private ThrowSimulation throwSimulation;
	private Animator anim;
	private float radius = 0.5f;
	private float fireRadius = 1f;
	
	private RaycastHit2D[] enemies;
	
	private int boomTrigger = Animator.StringToHash("Boom");
	private int smallFireTrigger = Animator.StringToHash("SmallFire");
	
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
	
	public static ClusterNapalmGrenadeProjectile CreateObject(GameObject owner, Vector3 position, Vector3 targetPosition, int damage, int additionalGrenades, int fireDamage, float fireDuration)
	{
		GameObject go = Instantiate(launchedGrenadePrefab);
		ClusterNapalmGrenadeProjectile grenade = go.gameObject.GetComponent<ClusterNapalmGrenadeProjectile>();
		
		grenade.transform.position = position;
		grenade.targetPosition = targetPosition;
		grenade.damage = damage;
		grenade.additionalGrenades = additionalGrenades;
		grenade.fireDamage = fireDamage;
		grenade.fireDuration = fireDuration;
		
		grenade.owner = owner;
		
		return grenade;
	}
	
	/// <summary>
	/// Serves both the burst and the fire; the damage parameter hides the field of the same name,
	/// so each caller picks the amount.
	/// </summary>
	private void DoDamageInRadius(int damage, float r)
	{
		RaycastHit2D[] enemies = Physics2D.CircleCastAll(transform.position, r, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));
		
		foreach (RaycastHit2D enemy in enemies) {
			Stats enemyStats = enemy.transform.gameObject.GetComponent<Stats>();
			
			if (!enemyStats.isDead && enemyStats.isTargetable) {
				ActivateAction.Hit(enemy.transform.gameObject, damage, owner);
			}
		}
	}
	
	public void Explode()
	{
		anim.SetTrigger(boomTrigger);
		
		// The burst and the fire use this lowered point, and the spawn point below is 0.5 above
		// it, which puts the small explosives 0.25 above the landing point.
		transform.position = new Vector3(transform.position.x, transform.position.y - 0.25f);
		
		DoDamageInRadius(damage, radius);
		
		Invoke("MakeFireSmall", fireDuration / 2);
		
		Vector3 spawnPosition = new Vector3(transform.position.x, transform.position.y + 0.5f);
		
		for (int i = 0; i < additionalGrenades; i++) {
			// Quarter damage by integer division, so 30 gives 7 per small explosive.
			SmallExplosiveProjectile.CreateObject(owner, spawnPosition, damage / 4);
		}
	}
	
	public void onFireTrigger() {
		DoDamageInRadius(fireDamage, fireRadius);
	}
	
	private void MakeFireSmall() {
		// Integer halving, so 5 becomes 2.
		fireDamage /= 2;
		anim.SetTrigger(smallFireTrigger);
		
		Invoke("DestroyFire", fireDuration / 2);
	}
	
	public void DestroyFire()
	{
		Destroy(gameObject);
	}
}
