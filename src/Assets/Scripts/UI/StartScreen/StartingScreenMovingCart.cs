/*
 * Sets the carriage's move flag and both horses' walk flag to true on their Animators at Start.
 * Awake fetches the three Animators from the assigned objects first.
 */
using UnityEngine;

public class StartingScreenMovingCart : MonoBehaviour
{
    private Animator _carriageAnim;
    private Animator _horse1Anim;
    private Animator _horse2Anim;

    public GameObject Carriage;
    public GameObject Horse1;
    public GameObject Horse2;
    
    /// <summary>
    /// Parameter names are hashed once here so each SetBool call uses the integer id instead of the
    /// string.
    /// </summary>
    private int _carriageMoveAnimationBoolean = Animator.StringToHash("move");
    private int _horseWalkAnimationBoolean = Animator.StringToHash("walk");

    private void Awake()
    {
        _carriageAnim = Carriage.GetComponent<Animator>();
        _horse1Anim = Horse1.GetComponent<Animator>();
        _horse2Anim = Horse2.GetComponent<Animator>();
    }

    private void Start()
    {
        _carriageAnim.SetBool(_carriageMoveAnimationBoolean, true);
        _horse1Anim.SetBool(_horseWalkAnimationBoolean, true);
        _horse2Anim.SetBool(_horseWalkAnimationBoolean, true);
    }
}
