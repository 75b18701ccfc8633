/*
 * Drives the lava boss in the super fight. It walks back and forth between two points, plays an
 * attack animation at each end and launches a pooled projectile along a random arc. Start begins a
 * looping scream coroutine and schedules MoveAndRotate every 4 seconds. Each move tweens the boss
 * across in 2 seconds, then turns it and calls GoBullet aimed back across the arena.
 * OnTimeFinished ends both loops when either static event it subscribes to fires.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class LavaMonster_superFight_controller : MonoBehaviour
{
    [SerializeField] private GameObject water;

    [SerializeField] public GameObject PrefabBulletName1;
    public GameObject PrefabBulletName2;

    [SerializeField] GameObject bullet;
    [SerializeField] public SkeletonAnimation animator;
    [SerializeField] public Transform start_pos;
    [SerializeField] public Transform right_pos;
    [SerializeField] public Transform left_pos;
    private ParticleSystem particle;
    Quaternion startRotat;
    private bool canCreateBullet = true;

    void Start()
    {       
        // The loop plays before it yields, so the first scream sounds at once and then repeats
        // every 15 seconds.
        StartCoroutine(nameof(MonsterScream));
        // The first move comes after 1 second and then every 4 seconds, so the 2-second tween
        // leaves about 2 seconds between crossings.
        InvokeRepeating("MoveAndRotate",1,4);
    }

    IEnumerator MonsterScream()
    {
        float repeatRate = 15f;

        while (true)
        {
            AudioController.Play("big monster3").SetVolume(1).SetGroup(StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }
    }

    private void OnEnable()
    {
        // These subscriptions are removed in OnDisable, so the static events stop calling this
        // boss once it is disabled.
        SuperFightController.BossTime += OnTimeFinished;
        FightSuper_Meteor_Controller.AllExtinguished += OnTimeFinished;
    }
    private void OnDisable()
    {
        SuperFightController.BossTime -= OnTimeFinished;
        FightSuper_Meteor_Controller.AllExtinguished -= OnTimeFinished;
    }
    
    
    public void HitSuperAnim()
    {
        animator.state.SetAnimation(0, "huk_superhit", false);
    }        

   
    void GoBullet(bool toRight)
    {
        // Integer Range(0,3) yields 0, 1 or 2 and picks one of three trajectories; ran below
        // yields 0 or 1 and picks one of the two prefabs.
        int randPosX = Random.Range(0,3);
        AudioController.PlaySound("mt_fly");
        int ran = Random.Range(0,2);

        if (ran == 0)
        {
            bullet = PoolManager.GetObject(PrefabBulletName2.name, start_pos.position);
        }
        else if (ran == 1)
        {
           bullet = PoolManager.GetObject(PrefabBulletName1.name, start_pos.position);
        }

        if (bullet.GetComponent<Rigidbody2D>())
        {

            // Both forces in a branch add up. With toRight false, case 2 gives (0,700) plus
            // (-1300,-130), a net (-1300,570). That is a flatter lob than case 0's (-2000,900),
            // and case 1 is a flat (-1600,0) push.
            if (toRight == false)
            {
                if (randPosX == 0)
                {
                    print(0);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 900);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 2000);
                }
                if (randPosX ==1)
                {
                    print(1);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1600);
                }
                if(randPosX==2)
                {
                    print(2);
                    bullet.GetComponent<Rigidbody2D>().AddForce((Vector3.up * 700));
                    bullet.GetComponent<Rigidbody2D>().AddForce((new Vector2(-1f, -1f * 0.1f)) * 1300);
                }
            }
            else
            {
                if (randPosX == 0)
                {
                    print(0);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 900);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 2000);
                }
               if(randPosX ==1)
               {
                    print(1);
                   bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 1600);
               }
               if(randPosX==2)
               {
                    print(2);
                    bullet.GetComponent<Rigidbody2D>().AddForce((Vector3.up * 700));
                    bullet.GetComponent<Rigidbody2D>().AddForce((new Vector2(1f, 1f * 0.1f)) * 1300);
               }
            }
        }

    }

    private void MoveAndRotate()
    {
         // The sign of x picks the side. Left of the origin, the boss runs to right_pos, faces
         // rotation 0 and fires leftward; right of it, the mirror case. At exactly x 0, nothing
         // happens this cycle.
         if (transform.position.x < 0)
         {
            RunAnim();

            transform.DOMoveX(right_pos.position.x, 2f).SetEase(Ease.InOutSine).OnComplete( () =>
            {  
                AttackAnim();
                transform.rotation = Quaternion.Euler(0, 0, 0);
                GoBullet(false);
            });
         }
        else if(transform.position.x > 0)
        {
            RunAnim();

            transform.DOMoveX(left_pos.position.x, 2f).SetEase(Ease.InOutSine).OnComplete( () =>
            {
                AttackAnim();
                transform.rotation = Quaternion.Euler(0, 180, 0);
                GoBullet(true);
            });
        }
    }

  

    private void RunAnim()
    {
        // Walk is set only if it is not already playing, so the looped clip does not restart on
        // every call.
        if(!animator.state.GetCurrent(0).Animation.Name.Equals("walk"))
            animator.state.SetAnimation(0, "walk", true);
    }

    void AttackAnim() 
    {
        animator.state.SetAnimation(0, "reaction", false);
    }        

    public void OnTimeFinished()
    {       
        // This stops the scheduled moves and the scream loop. A movement tween already running is
        // not killed here, so its completion callback can still fire one more bullet.
        CancelInvoke();
        StopAllCoroutines();
    }
}
