/*
 * Drives a start-screen bandit's Animator. Start selects the animation with AnimationIndex and
 * sets AmmoCount to 1. Update sets the named trigger every frame, so it is pending again as soon
 * as a transition consumes it.
 */
using UnityEngine;

public class StartingScreenShootingBandit : MonoBehaviour
{
    private Animator _anim;

    public string AnimationTrigger;
    public int AnimationIndex;

    private int _trigger;
    private int _animationIndex;

    private void Awake()
    {
        _anim = GetComponent<Animator>();
    }

    private void Start()
    {
        _trigger = Animator.StringToHash(AnimationTrigger);
        _animationIndex = Animator.StringToHash("AnimationIndex");

        _anim.SetInteger(_animationIndex, AnimationIndex);
        _anim.SetInteger(Animator.StringToHash("AmmoCount"), 1);
    }

    private void Update()
    {
        _anim.SetTrigger(_trigger);
    }

    public void OnLaunchAnimationTrigger()
    {  
       
    }
}
