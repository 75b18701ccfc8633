/*
 * Runs the fire boss fight. Start logs analytics, starts an endless scream loop and, unless the
 * hero has already won, calls GoBullet every 2 s after a 1 s wait. GoBullet rolls a number and
 * either starts a fire stream or throws a pooled meteor with one of three force patterns. The
 * inherited canCreateBullet flag is shared by both attacks: it turns false while a stream runs and
 * true again in DelayedStopStream, so no new attack starts in between. StopAllInvoke cancels any
 * pending stream tween, ends any stream and stops every coroutine.
 */
#region

using System.Collections;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.Events;

#endregion


public class FireMonster_fight_controller : ABossFight
{
    #region Public Fields

    public Transform startPosStream;

    #endregion

    #region Private Fields

    private GameObject water;
    private GameObject bullet;
    private ParticleSystem particle;

    public GameObject ParentStream;

    private Quaternion startRotat;

    #endregion

    void Start( )
    {
        AnalyticsManager.LogEvent("Fight_Fire", "Start");
        StartCoroutine("MonsterScream");

        // If the hero has already won when the scene opens, the repeating attack loop is never
        // scheduled, so the boss only screams.
        if (C_Game_Controller.Instance.hero_is_win == false)
        { 
         InvokeRepeating("GoBullet", 1, 2);
        }
    }

    #region Public Methods

    #endregion

    #region Private Methods


    /// <summary>
    /// Starts a stream only if attacks are allowed. The delayed call is tagged with id 1 so that
    /// DOTween.Kill(1) in StopAllInvoke can cancel it before it spawns a stream. Inside it, the
    /// attack animation, the looping sound, the pooled FireStream at startPosStream and the shared
    /// isStreamActive flag are all set together.
    /// </summary>
    IEnumerator GoStream()
    {
        if (canCreateBullet)
        {
            DOVirtual.DelayedCall(1f, () =>
            {
                StopBackInIdle();
                animator.state.SetAnimation(0, "attack", true);
                AudioControllerBase.Play("FireShoot-remade").SetGroup(StreamGroup.FX).Loop(true).Start();
                water = PoolManager.GetObject("FireStream", startPosStream.position);
                startRotat = water.transform.localRotation;
                Fight_Controller.isStreamActive = true;
                PostEventStreamGo();
                // Blocks GoBullet from starting any further attack until DelayedStopStream sets
                // the flag back to true.
                canCreateBullet = false;
            }).SetId(1);
            
            // The 6 s wait counts from the coroutine's start, which includes the 1 s tween delay,
            // so the stream itself runs for about 5 s.
            yield return new WaitForSeconds(6);

            AudioControllerBase.StopSound("FireShoot-remade");
            DelayedStopStream();
        }

        yield break;
    }

    /// <summary>
    /// Loops until it is stopped by name or by StopAllCoroutines. That is why Start launches it
    /// with its string name.
    /// </summary>
    IEnumerator MonsterScream()
    {
        float repeatRate = 15;
        while (true)
        {
            AudioControllerBase.Play("big monster3").SetVolume(1).SetGroup(StreamGroup.FX).Start();

            yield return new WaitForSeconds(repeatRate);
        }
    }

    public override void HitSuperAnim()
    {
        animator.state.SetAnimation(0, "huk_superhit", false);
    }

    /// <summary>
    /// Ends a stream and returns the boss to idle. It clears isStreamActive, posts the stop event,
    /// gives the stream object back to the pool and allows attacks again. It also runs from
    /// StopAllInvoke when no stream is active; the null check covers the case where no stream was
    /// ever spawned.
    /// </summary>
    void DelayedStopStream()
    {
      animator.state.SetAnimation(0, "idel2",true);
      AudioControllerBase.StopSound("FireShoot-remade");
      Fight_Controller.isStreamActive = false;

        PostEventStreamStop();
        GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");

        if (water != null)
            {
              water.GetComponent<PoolObject>().ReturnToPool();
            }

            canCreateBullet = true;
    }

    public override void GoBullet( )
    {
        if (canCreateBullet)
        {
            // res ranges from 0 to 99 and is checked against the inherited thresholds. For
            // example, with indexStream 30 and indexBullet 80, rolls 0–29 start a stream, 30–79
            // throw a meteor and 80–99 do nothing.
            res = Random.Range(0, 100);
            int rand = Random.Range(0, 3);
            if (res < indexStream)
            {
              // StartCoroutine cannot run on an inactive object, so the stream is skipped when the
              // boss is disabled.
              if (gameObject.activeInHierarchy)
              {
                StartCoroutine(GoStream());
              }
            }
            else
            {
              if (res < indexBullet)
              {
                AudioController.PlaySound("mt_fly", StreamGroup.FX);
                animator.state.SetAnimation(0, "reaction",false);
                // In both branches the pooled name comes from PrefabBulletName2. A d1 meteor name
                // is swapped for its d2 counterpart before the object is fetched from the pool.
                int random = UnityEngine.Random.Range(0, 2);
                if (random == 0)
                {
                    string t = PrefabBulletName2.name;
                    if (t == "meteor_fire_fight_big_d1")
                    {
                        t = "meteor_fire_fight_big_d2";
                    }
                    if (t == "meteor_fire_fight_small_d1")
                    {
                        t = "meteor_fire_fight_small_d2";
                    }
                    bullet = PoolManager.GetObject(t, start_pos.position);
                }
                else if (random == 1)
                {
                    string t = PrefabBulletName2.name;
                    if (t == "meteor_fire_fight_big_d1")
                    {
                        t = "meteor_fire_fight_big_d2";
                    }
                    if (t == "meteor_fire_fight_small_d1")
                    {
                        t = "meteor_fire_fight_small_d2";
                    }
                    bullet = PoolManager.GetObject(t, start_pos.position);
                }

                // rand, rolled earlier, selects the throw. 0 gives an upward arc (up 900, left
                // 1200), 1 a flat throw (left 1600), and 2 a low lob (up 500 plus a slightly
                // downward push of 1200).
                if (bullet.GetComponent<Rigidbody2D>())
                {
                    if (rand == 0)
                    {
                        print(0);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 900, ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1200, ForceMode2D.Force);
                    }
                    if (rand == 1)
                    {
                        print(1);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1600, ForceMode2D.Force);
                    }
                    if (rand == 2)
                    {
                        print(2);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 500, ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -0.1f) * 1200, ForceMode2D.Force);
                    }
                }
              }
            }
        }
    }          

    /// <summary>
    /// The order matters. The pending stream tween is killed first so it cannot fire after the
    /// stop. DelayedStopStream then resets the stream state, and StopAllCoroutines ends any
    /// GoStream that is still waiting out its 6 s.
    /// </summary>
    public override void StopAllInvoke()
    {
    base.StopAllInvoke();
    StopCoroutine("MonsterScream");
    DOTween.Kill(1);
    DelayedStopStream();
    StopAllCoroutines();
    }

    /// <summary>
    /// Only logs the finish outcome to analytics and the console; the fail variant below does the
    /// same.
    /// </summary>
    public void FinishSceneWin()
    {
        AnalyticsManager.LogEvent("Fight_Fire", "Finish");
        Debug.Log("Event sended WINNER");
    }

    public void FinishSceneFail()
    {
        AnalyticsManager.LogEvent("Fight_Fire", "Finish: FAIL");
        Debug.Log("Event sended LOOSER");
    }

    #endregion

    #region Coroutines

    #endregion
}
