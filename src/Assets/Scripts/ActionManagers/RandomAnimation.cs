/*
 * Picks a random integer from min up to but excluding max once on wake and stores it in the
 * Animator's "Random" parameter.
 */
using UnityEngine;

public class RandomAnimation : MonoBehaviour {
	public int min;
	public int max;

	private Animator anim;
	private int randomAnimation = Animator.StringToHash("Random");

	void Awake () {
		anim = GetComponent<Animator>();
		anim.SetInteger(randomAnimation, Random.Range(min, max));
	}
}
