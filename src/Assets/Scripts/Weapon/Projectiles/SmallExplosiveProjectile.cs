/*
 * A small bomb that is flung with a random impulse when it starts. It explodes on its first
 * contact with the ground or with a live, targetable enemy, and hits enemies within 0.3. The
 * cluster grenades create these through CreateObject, passing a share of their damage.
 */
using UnityEngine;

public class SmallExplosiveProjectile : MonoBehaviour, IExplodable
{
	public GameObject owner;
	public int damage;
	
	public static GameObject explosiveProjectilePrefab;

	private Rigidbody2D _rigidbody;
    private Animator anim;
    private float radius = 0.3f;
    
	private RaycastHit2D[] enemies;
	
	private int boomTrigger = Animator.StringToHash("Boom");
	
	private bool triggered;

	void Awake ()
	{
		_rigidbody = gameObject.GetComponent<Rigidbody2D> ();
        anim = GetComponent<Animator>();
	}
	
	void Start()
	{
		// The horizontal push falls between -4 and 8 and the vertical one between 2 and 10, so the
		// scatter leans right and always goes upward.
		_rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-4f, 8f), Random.Range(2f, 10f)), ForceMode2D.Impulse);
	}
	
    private void Trigger() {
        // Freezing the body keeps the explosion where the contact happened, and setting triggered
        // stops later contacts from exploding it again.
        _rigidbody.isKinematic = true;
        _rigidbody.velocity = new Vector2(0, 0);
        triggered = true;
        
        ActivateAction.Explode(gameObject);
    }
	
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (triggered) {
			// Already exploded
			return;
		}
		
		Stats enemyStats = col.gameObject.GetComponent<Stats>();
		
		if (col.gameObject.tag == "Enemy" && !enemyStats.isDead && enemyStats.isTargetable) {
			Trigger();
			
			return;
		}
		// Ground contact explodes it whether or not any enemies are near.
		if (col.gameObject.tag == "Ground") {
            Trigger();
            
            return;
		}
	}

	public static SmallExplosiveProjectile CreateObject(GameObject owner, Vector3 position, int damage)
	{
		GameObject go = Instantiate(explosiveProjectilePrefab);
		SmallExplosiveProjectile obj = go.gameObject.GetComponent<SmallExplosiveProjectile>();
		
		obj.transform.position = position;
		obj.damage = damage;
		
		obj.owner = owner;
		
		return obj;
	}
	
	public void Explode()
	{
        anim.SetTrigger(boomTrigger);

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
