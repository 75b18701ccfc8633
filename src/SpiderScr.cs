/*
 * Controls a hanging spider that drops on Fall and is removed by CrashSpider, which first reports
 * its transform and x scale through the static Crash event. The first Fall frees the body, hides
 * the rope and pushes it right. Small spiders also spin, while big ones get mass 60 and a fall
 * animation. Small spiders crash on any collision, big ones settle on ground, and BossTime crashes
 * every enabled spider.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class SpiderScr : MonoBehaviour
{
    public bool isLanded;
    Animator SpiderAnim;
    public GameObject Rope;
    public GameObject Farhit;
    public Collider2D ColliderFall;
    public Collider2D ColliderSit;
    public Rigidbody2D RBSpider;
    public bool isBig;

    /// <summary>
    /// True from the first Fall until a big spider lands, so a second Fall on a small spider
    /// crashes it instead of pushing it again.
    /// </summary>
    public bool isFalling;

    public GameObject ten;
    public delegate void Callback(Transform tra, float scale);
    public static event Callback Crash;

    private void OnEnable()
    {
        PlaygroundController.BossTime += CrashSpider;
    }

    private void OnDisable()
    {
        PlaygroundController.BossTime -= CrashSpider;
    }

    // Use this for initialization
    void Start()
    {
        SpiderAnim = GetComponent<Animator>();

        // Example: an x scale of 0.8 makes a big spider and 0.5 a small one; exactly 0.6 stays
        // small.
        if (transform.localScale.x > 0.6f)
        {
            isBig = true;
            AudioController.PlaySound("sp_big");
        }
        else
        {
            AudioController.PlaySound("sp_small");
        }
    }

    public void Fall()
    {
        if (!isFalling)
        {
            isFalling = true;
            ColliderFall.enabled = false;
            Rope.SetActive(false);

            if (RBSpider == null)
            {
                RBSpider = gameObject.GetComponent<Rigidbody2D>();
            }

            RBSpider.isKinematic = false;
            AudioController.PlaySound("sp_fight_big");

            if (!isBig)
            {
                RBSpider.AddTorque(800);
            }
            else
            {
                OBTAVEL.Audio.AudioControllerBase.Play("big monster5").SetVolume(1).SetGroup(StreamGroup.FX).Start();

                RBSpider.mass = 60;

                SpiderAnim.SetTrigger("Fall");
            }
            // Both sizes get the same impulse, so at mass 60 a big spider gains only 100/60, about
            // 1.7 units/s.
            RBSpider.AddForce(Vector2.right * 100, ForceMode2D.Impulse);
                
        }
        else
        {
            if (!isBig)
            {
                CrashSpider();
            }
        }
    }

    public Transform GetFarShootPos()
    {
        return Farhit.transform;
    }

    public void CrashSpider()
    {
        if (Crash != null)
            Crash(transform, transform.localScale.x);

        if (isBig)
        {
            // The body is made kinematic and its sit collider disabled so it stops moving and
            // colliding while it shrinks to zero over half a second.
            ColliderSit.enabled = false;

            RBSpider.isKinematic = true;
            AudioController.PlaySound("sp_kill_big");
            transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=>
            {
                gameObject.SetActive(false);
                OBTAVEL.Audio.AudioControllerBase.StopSound("big monster5");
                GameObject.Destroy(gameObject);
            }).SetEase(Ease.InOutBounce);
        }
        else
        {
            gameObject.SetActive(false);

            DOVirtual.DelayedCall(0.5f, () => { Destroy(gameObject); }, false);

            AudioController.PlaySound("sp_kill");
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (isBig)
        {
            // Landing zeroes gravity and velocity so the spider stays put, and resets isFalling so
            // a later Fall drops it again.
            if (collision.gameObject.tag.Equals("Ground"))
            {
                ten.SetActive(true);
                isFalling = false;
                GetComponent<Obsticle>().CloseHit = true;
                RBSpider.gravityScale = 0;
                RBSpider.velocity = Vector2.zero;
            }
        }
        else
        {
            CrashSpider();
        }

        if (collision.gameObject.tag.Equals("Finish"))
        {
            gameObject.SetActive(false);
        }

        Vibration.Vibrate(30);
    }
}
