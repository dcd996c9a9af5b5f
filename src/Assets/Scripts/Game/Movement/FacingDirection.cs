/*
 * Tracks which way the object faces from the sign of its x scale, and Change flips the scale and
 * the flag together.
 */
using UnityEngine;

public class FacingDirection : MonoBehaviour
{

    public bool facingRight { get; private set; }
    public bool facingLeft
    {
        get
        {
            return !facingRight;
        }
    }
    // 1 for right, -1 for left
    public int directionIndex
    {
        get
        {
            return facingRight ? 1 : -1;
        }
    }

    void Start()
    {
        // A zero x scale counts as facing left.
        facingRight = transform.localScale.x > 0;
    }

    public void Change()
    {
        transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
        // The flag is toggled rather than read back from the scale, so it stays in step only if
        // the scale is changed through this method.
        facingRight = !facingRight;
    }
}
