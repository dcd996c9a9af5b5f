/*
 * Throws a molotov, or a launched napalm shell, to a target point. Landing deals initialDamage
 * once and leaves a fire that lasts about duration in all. Explode schedules MakeFireSmall after
 * half the duration, and that method halves fireDamage and schedules DestroyFire after the other
 * half. Each onFireTrigger call hits live, targetable enemies in the same 1-unit radius with the
 * current fireDamage.
 */
using UnityEngine;

public class MolotovProjectile : MonoBehaviour, IExplodable
{
	public GameObject owner;
	public Vector3 targetPosition;
	
	public int initialDamage;
	public int fireDamage;
	public float duration;
	
	public static GameObject molotovPrefab;
	public static GameObject launchedNapalmPrefab;
	
	private ThrowSimulation throwSimulation;
	private Animator anim;
	/// <summary>
	/// Set on the Animator in Awake, during Instantiate, so the value stored on the prefab is the
	/// one used.
	/// </summary>
	public int grenadeAnimationIndex;
	private float radius = 1f;

	private int boomTrigger = Animator.StringToHash("Boom");
	private int smallFireTrigger = Animator.StringToHash("SmallFire");
	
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
	
	public static MolotovProjectile CreateObject(GameObject owner, Vector3 position, Vector3 targetPosition, int initialDamage, int fireDamage, float duration, bool isLaunched)
	{
		GameObject go = isLaunched ? Instantiate(launchedNapalmPrefab) : Instantiate(molotovPrefab);
		MolotovProjectile obj = go.gameObject.GetComponent<MolotovProjectile>();
		
		obj.transform.position = position;
		obj.targetPosition = targetPosition;
		obj.initialDamage = initialDamage;
		obj.fireDamage = fireDamage;
		obj.duration = duration;
		
		obj.owner = owner;
		
		return obj;
	}
	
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
		
		// Lowered before the first hit so that the burst and every later fire hit are centred on
		// the new spot.
		transform.position = new Vector3(transform.position.x, transform.position.y - 0.25f);
		
		DoDamageInRadius(initialDamage, radius);
		
		Invoke("MakeFireSmall", duration / 2);
	}
	
	public void onFireTrigger() {
		DoDamageInRadius(fireDamage, radius);
	}
	
	private void MakeFireSmall() {
		// Example: a fireDamage of 9 becomes 4 for the second half of the fire, by integer
		// division.
		fireDamage /= 2;
		anim.SetTrigger(smallFireTrigger);
		
		Invoke("DestroyFire", duration / 2);
	}
	
	public void DestroyFire()
	{
		Destroy(gameObject);
	}
}
