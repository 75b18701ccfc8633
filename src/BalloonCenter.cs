/*
 * Lets a balloon report its own pop through the static OnPop event. A finger down on this balloon
 * raises it with destroyer false, and a collision with a Finish-tagged object raises it with
 * destroyer true. Start moves the rigidbody's center of mass to Center when both references are
 * set.
 */
using UnityEngine;
using Lean;

public class BalloonCenter : MonoBehaviour
{
    public delegate void Callback(Transform victim, bool destroyer);

    public Rigidbody2D _rigidbody;
    public Transform Center;
    public LayerMask LayerMask = -5;

    public static event Callback OnPop;

    void Init()
    {
        if (Center && _rigidbody)
            _rigidbody.centerOfMass = Center.position;
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void OnCollisionEnter2D(Collision2D hit)
    {
        if (hit.gameObject.tag.Equals("Finish"))
        {
            if (OnPop != null)
                OnPop(transform, true);
        }
        else if (_rigidbody)
        {
        }
    }

    void PopBalloon(LeanFinger finger)
    {
        Vector3 pos = finger.GetLastWorldPosition(0);
        // A zero-direction ray only finds a collider at the touch point, and only a hit on this
        // balloon raises OnPop.
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 20, LayerMask);

        if (hit.collider != null)
        {
            if (hit.collider.gameObject == gameObject && OnPop != null)
                OnPop(transform, false);
        }
    }

    void OnEnable()
    {
        LeanTouch.OnFingerDown += PopBalloon;
    }

    void OnDisable()
    {
        LeanTouch.OnFingerDown -= PopBalloon;
    }
}
