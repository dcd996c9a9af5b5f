/*
 * Makes the boss charge the carriage. Activate starts a coroutine that checks every frame until
 * the Animator's base layer is in a state tagged "Run", and only then sets EnemyTarget's target to
 * the carriage. Attack fires the "Attack3" trigger and calls Remove on the EnemyTarget.
 */
using System.Collections;
using UnityEngine;

namespace Character.Enemy.Boss.Skeleton_King
{
    public class SkeletonKingRunAttack : MonoBehaviour, IAttackable
    {
        #region Fields

        private Animator _anim;
        private EnemyTarget _enemyTarget;

        private GameObject _carrage;

        private readonly int _attack3AnimationTrigger = Animator.StringToHash("Attack3");

        #endregion

        #region Unity Methods

        private void Awake()
        {
            _anim = GetComponent<Animator>();
            _enemyTarget = GetComponent<EnemyTarget>();
        }

        private void Start()
        {
            _carrage = ReferenceManager.carriage;
        }

        #endregion

        #region Public Methods

        public void Activate()
        {
            StartCoroutine(StartAttack());
        }

        #endregion

        #region Private Methods

        private IEnumerator StartAttack()
        {
            // Only layer 0 is checked. The target is not switched until the run animation has
            // actually begun.
            while (!_anim.GetCurrentAnimatorStateInfo(0).IsTag("Run"))
            {
                yield return new WaitForEndOfFrame();
            }

            _enemyTarget.target = _carrage;
        }

        public void Attack()
        {
            _anim.SetTrigger(_attack3AnimationTrigger);
            _enemyTarget.Remove();
        }

        #endregion

    }
}
