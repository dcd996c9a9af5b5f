/*
 * Drops an arrow that damages living, targetable enemies it touches until it lands. Contacts
 * tagged Enemy are hit only while the arrow is effective. Touching Ground freezes the body, stops
 * further damage and starts the Hit animation, whose OnHitAnimationTrigger destroys the arrow.
 * CreateBlueFallingArrow sets position, damage and owner on a new instance of the shared prefab.
 */
using UnityEngine;

public class BlueFallingArrow : MonoBehaviour
{

    private Animator anim;
    private int hitTrigger = Animator.StringToHash("Hit");
    private Rigidbody2D _rigidbody;

	public static GameObject arrowPrefab;
	public GameObject owner;
	public int projectileDamage;

    private bool effective = true;

    void Awake()
    {
        anim = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The arrow is not removed on a hit, so one passing through several enemies hits each of
        // them.
        if(col.gameObject.tag == "Enemy" && effective)
        {
            Stats colStats = col.gameObject.GetComponent<Stats>();
            if (!colStats.isDead && colStats.isTargetable)
            {
                ActivateAction.Hit(col.gameObject, projectileDamage, owner);
            }            
        }
        
        if(col.gameObject.tag == "Ground")
        {
            _rigidbody.isKinematic = true;
            _rigidbody.velocity = new Vector2(0, 0);
            effective = false;
            anim.SetTrigger(hitTrigger);
        }        
    }
    
    void OnHitAnimationTrigger()
    {
        Destroy(gameObject);
    }

    public static BlueFallingArrow CreateBlueFallingArrow(GameObject owner, Vector3 position, int damage)
	{
		GameObject arrow = Instantiate(arrowPrefab);
		BlueFallingArrow blueFallingArrow = arrow.gameObject.GetComponent<BlueFallingArrow>();
		blueFallingArrow.transform.position = position;
		blueFallingArrow.projectileDamage = damage;
		blueFallingArrow.owner = owner;
		return blueFallingArrow;
	}
}
