/*
 * Drives a laser shot that plays a sound on Start, tweens linearly toward a target shifted by
 * multiplier on every axis, and destroys itself on arrival or on hitting a MeteorController whose
 * Index is 0.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class Projectile : MonoBehaviour 
{
    [SerializeField] private float speed;
    [SerializeField] private float multiplier;

    private Rigidbody2D rb2d;
    private Vector3 additionalDistance;

    private void Start()
    {
        additionalDistance = new Vector3(multiplier, multiplier, multiplier);
        rb2d = GetComponent<Rigidbody2D>();
        AudioController.PlaySound("Laser", StreamGroup.FX);
    }

    public void MoveToPoint(Vector3 point)
    {
        Vector3 move_point = additionalDistance + point;
        float distance = Vector3.Distance(transform.position, move_point);
        // Time grows with distance, so speed acts as seconds per world unit: distance 5 with speed
        // 0.2 gives a 1-second tween.
        float time = distance * speed; 
        transform.DOMove(move_point, time).SetEase(Ease.Linear).OnComplete(() => Destroy(gameObject));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MeteorController meteor = collision.gameObject.GetComponent<MeteorController>();
        // Sputnik-tagged targets stay for one second while the Explosion trigger animates; other
        // meteors go through Explosion and are destroyed at once.
        if (meteor != null && meteor.Index == 0 && collision.tag.Equals("Sputnik"))
        {
            Destroy(meteor.GetComponent<Collider2D>());
            AudioController.PlaySound("Space-shap-trash", StreamGroup.FX, .4f);

            meteor.GetComponent<Animator>().SetTrigger("Explosion");
            Destroy(collision.gameObject, 1);
            Destroy(gameObject);
        }
        else if (meteor != null && meteor.Index == 0)
        {
            Destroy(meteor.GetComponent<Collider2D>());
            AudioController.PlaySound("Space-shap-trash", StreamGroup.FX, .4f);

            meteor.Explosion();
            Destroy(collision.gameObject);
            Destroy(gameObject);
        }
       
    }
    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
