/*
 * Moves a strip leftward at 5 units per second every frame and destroys it once its world x passes
 * endPos. Touching a "Personage"-tagged collider raises ShotInPlayer. Touching an "Aura" one
 * raises ShotInAura and spawns a SpikyExplosion that is returned to the pool two seconds later.
 * Every removal path stops the "polzet" sound and plays "vzriv 2".
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class C_StripMove : MonoBehaviour
{

    public delegate void Callback();

    public static event Callback ShotInPlayer;
    public static event Callback ShotInAura;

    private GameObject splashBrokenGrrenStrip;

    public Transform endPos;
    Transform tr;

    // Use this for initialization
    void Start()
    {
        tr = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        if ((transform.position.x < endPos.position.x))
        {
            Destroy();
        }
    }

    /// <summary>
    /// Both tag checks run on the same contact, so a collider tagged neither way is ignored.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag.Equals("Personage"))
        {
            if (ShotInPlayer != null)
            {
                ShotInPlayer();
            }

            Destroy();
        }

        if (collision.gameObject.tag.Equals("Aura"))
        {
            if (ShotInAura != null)
            {
                ShotInAura();
            }

            splashBrokenGrrenStrip = PoolManager.GetObject("SpikyExplosion", gameObject.transform.position);

            // DOVirtual keeps the delayed return alive after this object is destroyed, which
            // Invoke would not.
            DOVirtual.DelayedCall(2f, () => { LateDestroySplash(); });

            Destroy();
        }
    }

    void LateDestroySplash()
    {
        splashBrokenGrrenStrip.GetComponent<PoolObject>().ReturnToPool();
    }

    public void Move()
    {
        // Translate defaults to local space, so a rotated strip moves along its own left axis
        // while the end check uses world x.
        tr.Translate(Vector2.left * 5 * Time.deltaTime);
    }

    /// <summary>
    /// The parameterless method is this class's own, while Destroy(gameObject) inside it calls
    /// Unity's Object.Destroy.
    /// </summary>
    void Destroy()
    {
        AudioControllerBase.StopSound("polzet");
        AudioController.PlaySound("vzriv 2");
        Destroy(gameObject);

            
    }
}
