/*
 * Gives a crown its motion. Awake caches the Rigidbody2D, Throw applies a fixed up-left impulse,
 * and the first trigger contact with a "Ground"-tagged collider freezes the body and moves it to
 * layer 10.
 */
using UnityEngine;

public class ThrowCrown : MonoBehaviour
{
    private bool onGround;
    private Rigidbody2D _rigidbody;

    public void Throw()
    {
        // Uses _rigidbody, so Awake has to have run first.
        _rigidbody.AddForce(new Vector2(-5.0f, 2.0f), ForceMode2D.Impulse);
    }

    private void Awake()
    {
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Makes landing one-shot: once grounded, any later trigger contact is ignored.
        if (onGround)
            return;
        if (col.gameObject.tag == "Ground")
        {
            // Switching to kinematic and clearing the velocity stops both falling and sliding.
            _rigidbody.isKinematic = true;
            _rigidbody.velocity = new Vector2(0, 0);
            onGround = true;
            gameObject.layer = 10;
        }
    }
}
