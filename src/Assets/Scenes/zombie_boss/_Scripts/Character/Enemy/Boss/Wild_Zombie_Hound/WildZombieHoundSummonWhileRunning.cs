/*
 * Spawns skeleton hounds while the animator's current base-layer state has the Moving tag,
 * alternating between a front and a back spawner. Start runs as a coroutine loop that polls the
 * animator. While the boss is moving, it spawns a hound and waits the short interval; otherwise it
 * waits the longer one before checking again. Disable stops the loop at its next check, and Enable
 * sets the flag and starts the loop again.
 */
using UnityEngine;
using System.Collections;

namespace Character.Enemy.Boss.Wild_Zombie_Hound
{
    public class WildZombieHoundSummonWhileRunning : MonoBehaviour
    {
	    public GameObject SkeletonHound;
	    public GameObject BackPointGameObject;
	    public GameObject FrontPointGameObject;

	    private bool _isSpawnedOnFrontLine = false;

	    private Animator _anim;
	    private ISpawner _backPoint;
	    private ISpawner _frontPoint;

	    private bool _enabled;
	    private float _timeUntilStartSpawning = 1.0f;
	    private float _timeUntilNextSpawn = 0.4f;

	    void Awake()
	    {
		    _anim = GetComponent<Animator>();
		    _backPoint = this.BackPointGameObject.GetComponent<ISpawner>();
		    _frontPoint = this.FrontPointGameObject.GetComponent<ISpawner>();
		    _enabled = true;
	    }

        /**/
        /*
        /*	 CO ROUTINES
        /*/

	    private IEnumerator Start()
	    {
            // Harder difficulties shorten both delays; any other value keeps the defaults of 1.0
            // and 0.4 seconds.
            if (GameDifficultiesService.Current == "normal") {
				_timeUntilStartSpawning = 0.8f;
				_timeUntilNextSpawn = 0.3f;
			}
			if (GameDifficultiesService.Current == "hard") {
				_timeUntilStartSpawning = 0.6f;
				_timeUntilNextSpawn = 0.25f;
			}

		    while(this._enabled) {
			    if (this._anim.GetCurrentAnimatorStateInfo(0).IsTag("Moving")) {
				    this.SummonSkeletonHound();
				    yield return new WaitForSeconds(this._timeUntilNextSpawn);
			    } else {
				    yield return new WaitForSeconds(this._timeUntilStartSpawning);
			    }
		    }
	    }

        /**/
        /*
        /*	 PUBLIC
        /*/

	    public void Enable() {
		    this._enabled = true;
		    StartCoroutine(Start());
	    }

	    public void Disable() {
		    this._enabled = false;
	    }

        /**/
        /*
        /*	 PRIVATE
        /*/

	    private void SummonSkeletonHound() {
		    if (this._isSpawnedOnFrontLine) {
			    this._backPoint.Spawn(SkeletonHound);
		    } else {
			    this._frontPoint.Spawn(SkeletonHound);
		    }

		    // Flipping after each spawn gives front, back, front and so on; because the flag
		    // starts false, the first hound goes to the front spawner.
		    this._isSpawnedOnFrontLine = !this._isSpawnedOnFrontLine;
	    }
    }
}
