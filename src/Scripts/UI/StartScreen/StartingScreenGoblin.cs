/*
 * Moves a start-screen goblin back and forth between Cart and Grave, using EnemyTarget to track
 * its target and arrival. It heads to the cart without a coin. On arrival it sets the HasCoin
 * animation flag and retargets the grave. Reaching the grave clears the flag and sends it back to
 * the cart. Awake sets its Stats, including making it not targetable.
 */
using UnityEngine;

public class StartingScreenGoblin : MonoBehaviour
{
    public GameObject Cart;
    public GameObject Grave;

    private int _hasCoinBoolean = Animator.StringToHash("HasCoin");
    private Animator _anim;

    private bool _hasCoin;
    private Stats _stats;
    private EnemyTarget _enemyTarget;

    private void Awake()
    {
        _anim = GetComponent<Animator>();
        _stats = GetComponent<Stats>();
        _enemyTarget = GetComponent<EnemyTarget>();

        _stats.Health = 1;
        _stats.Speed = 150f;
        _stats.Range = 0.2f;
        _stats.isTargetable = false;

    }

    private void Start()
    {
        _enemyTarget.target = Cart;
    }

    private void Update()
    {
        if (!_hasCoin && _enemyTarget.exists)
        {
            // The target position is refreshed only on the way to the cart; the grave leg relies
            // on the arrival check below.
            _enemyTarget.UpdateTargetPosition();

            if (_enemyTarget.isReached)
            {
                _anim.SetBool(_hasCoinBoolean, true);
                _enemyTarget.target = Grave;
                _hasCoin = true;
            }
        }

        if (_hasCoin && _enemyTarget.exists && _enemyTarget.isReached)
        {
            _anim.SetBool(_hasCoinBoolean, false);
            _hasCoin = false;
            _enemyTarget.target = Cart;
        }
    }
}
