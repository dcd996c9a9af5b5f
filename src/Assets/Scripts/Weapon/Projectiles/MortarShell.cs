/*
 * Throws a mortar shell to a target point and deals damage in three waves, one per trigger method.
 * The first does half damage within 0.6, the second full damage within 1.2, and the third a
 * quarter of the damage within 2.4. An enemy inside 0.6 lies within all three circles, so with
 * damage 40 it takes 20, 40 and 10. Explode starts the animation and also schedules destruction 10
 * seconds later.
 */
using UnityEngine;

public class MortarShell : MonoBehaviour, IExplodable
{
	public GameObject owner;
	public Vector3 targetPosition;

	public int damage;

	public static GameObject mortarShellPrefab;

	private ThrowSimulation throwSimulation;
	private Animator anim;
	private float radius = 1.2f;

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

	public static MortarShell CreateShell(GameObject owner, Vector3 position, Vector3 targetPosition, int damage)
	{
		GameObject go = Instantiate(mortarShellPrefab);
		MortarShell shell = go.gameObject.GetComponent<MortarShell>();

		shell.transform.position = position;
		shell.targetPosition = targetPosition;
		shell.damage = damage;

		shell.owner = owner;

		return shell;
	}

	public void Explode()
	{
		Destroy(gameObject, 10);

		anim.SetTrigger(boomTrigger);
	}

	public void onExplosionImpactTrigger() {
		doDamage(radius / 2, damage / 2);
	}

	public void onExplosionRealDamageTrigger() {
		doDamage(radius, damage);
	}

	public void onExplosionLessDamageTrigger() {
		doDamage(radius * 2, damage / 4);
	}

	private void doDamage(float dmgRadius, int dmg) {
		enemies = Physics2D.CircleCastAll(transform.position, dmgRadius, Vector2.left, 0f, 1 << LayerMask.NameToLayer("Enemy"));

		foreach (RaycastHit2D enemy in enemies) {
			Stats enemyStats = enemy.transform.gameObject.GetComponent<Stats>();

			if (!enemyStats.isDead && enemyStats.isTargetable) {
				ActivateAction.Hit(enemy.transform.gameObject, dmg, owner);
			}
		}
	}

	public void onExplosionEndTrigger() {
		// Moves the shell far out of view for the one second before the delayed destroy.
		transform.position = new Vector3(0, 0, -1000);
		Destroy(gameObject, 1);
	}

}
