/*
 * Delays a scene load behind an animation. TriggerLoad stores the scene index and fires the Start
 * trigger. The load begins only when onNecromancerAnimationTrigger runs, through the LoadOnClick
 * on gameObjectWithLoad.
 */
using UnityEngine;

public class CustomLoadNecromancer : MonoBehaviour
{
    public GameObject gameObjectWithLoad;
    private Animator anim;
    private LoadOnClick loadOnClick;
    /// <summary>
    /// Hashed once so SetTrigger can take an int instead of a name.
    /// </summary>
    private int startTrigger = Animator.StringToHash("Start");
    private int levelToLoad;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

	// Use this for initialization
	void Start () {
        loadOnClick = gameObjectWithLoad.GetComponent<LoadOnClick>();
	}
	
    public void TriggerLoad(int level)
    {
        levelToLoad = level;
        anim.SetTrigger(startTrigger);
    }

    public void onNecromancerAnimationTrigger()
    {
        loadOnClick.LoadSceneAsync(levelToLoad);
    }
}
