/*
 * Runs the stone monster's boss fight on top of ABossFight. Start logs analytics and loops a
 * scream every 15 seconds. Unless the hero has already won, it also calls GoBullet every 2 seconds
 * after a 1 second delay. Each GoBullet rolls 0–99 against indexStream and indexBullet to either
 * start a fire stream or throw one of two pooled projectiles in one of three directions.
 * canCreateBullet blocks new attacks while a stream runs. StopAllInvoke tears everything down,
 * including a stream start that is still pending.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.ADS;

public class StoneMonster_fight_controller : ABossFight
{
    GameObject water;
    GameObject bullet;
    ParticleSystem particle;
    public Transform startPosStream;
    public GameObject ParentStream;

    Quaternion startRotat;

    void Start()
    {
        AnalyticsManager.LogEvent("Fight_Stone", "Start");
        StartCoroutine("MonsterScream");
        if (!C_Game_Controller.Instance.hero_is_win)
        {
            InvokeRepeating("GoBullet", 1, 2f);
        }
    }


    IEnumerator GoStream()
    {
        if (canCreateBullet)
        {
            // The stream begins after 1 second of scaled time. The tween id 1 lets StopAllInvoke
            // kill this pending call with DOTween.Kill(1).
            DOVirtual.DelayedCall(1.0f, () =>
            {
                StopBackInIdle();

                animator.state.SetAnimation(0, "ataka3", true);
                OBTAVEL.Audio.AudioControllerBase.Play("FireShoot-remade").SetGroup(StreamGroup.FX).Loop(true).Start();
                water = PoolManager.GetObject("FireStream", startPosStream.position);
                startRotat = water.transform.localRotation;
                Fight_Controller.isStreamActive = true;
                PostEventStreamGo();
                // canCreateBullet stays false for the whole stream, so GoBullet does nothing until
                // DelayedStopStream sets it back.
                canCreateBullet = false;
            }, false).id = 1;

            // The 6 seconds count from the coroutine start, so the stream itself lasts about 5
            // seconds after its 1 second delay.
            yield return new WaitForSeconds(6.0f);

            OBTAVEL.Audio.AudioControllerBase.StopSound("FireShoot-remade");

            DelayedStopStream();
        }
        yield break;
    }
    IEnumerator MonsterScream()
    {
        float repeatRate = 15f;  
        while (true)
        {
            OBTAVEL.Audio.AudioControllerBase.Play("big monster3").SetVolume(1).SetGroup(StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }

    }

    public override void HitAnim()
    {
        animator.state.SetAnimation(0, "hit_1", false);
    }

    public override void HitSuperAnim()
    {
        animator.state.SetAnimation(0, "hit_2", false);
    }

    public override void IdleAnim()
    {
        animator.state.SetAnimation(0, "idle", true);
    }

    public override void TalkAnim()
    {
        animator.state.SetAnimation(0, "idle_talk", true);
    }

    public override void WalkAnim()
    {
        animator.state.SetAnimation(0, "poxodka", true);
    }

    /// <summary>
    /// Ends a stream and re-enables attacks. StopAllInvoke also calls this when no stream ran,
    /// which is why the pooled stream object is null-checked.
    /// </summary>
    void DelayedStopStream()
    {
        animator.state.SetAnimation(0, "idle", true);
        OBTAVEL.Audio.AudioControllerBase.StopSound("FireShoot-remade");
        Fight_Controller.isStreamActive = false;
        PostEventStreamStop();
        GameObject parentStream = GameObject.FindGameObjectWithTag("MainPool");
        if (water != null)
        {
            water.gameObject.GetComponent<PoolObject>().ReturnToPool();
        }
        canCreateBullet = true;
    }

    #region GoBullet
    public override void GoBullet()
    {
        if (canCreateBullet)
        {
            // Example: with indexStream 20 and indexBullet 70, a roll of 10 starts a stream, 45
            // throws a projectile and 85 does nothing this round.
            res = Random.Range(0, 100);
            int randDir = Random.Range(0, 3);

            if (res < indexStream) // STREAM
            {
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(GoStream());
                }

            }
            else if (res < indexBullet)
            {
                AudioController.PlaySound("mt_fly", StreamGroup.FX, 1f, false);
                animator.state.SetAnimation(0, "ataka2", false);
                // The idle loop comes back after the one-shot attack, timed by the clip length
                // read from Spine. This delay ignores time scale.
                float duration = animator.state.GetCurrent(0).Animation.Duration;
                DOVirtual.DelayedCall(duration, () =>
                {
                    animator.state.SetAnimation(0, "idle", true);
                }, true);
                int randPref = Random.Range(0, 2);
                if (randPref == 0)
                {
                    bullet = PoolManager.GetObject(PrefabBulletName2.name, start_pos.position);
                }
                else if (randPref == 1)
                {
                    bullet = PoolManager.GetObject(PrefabBulletName1.name, start_pos.position);
                }

                if (bullet.GetComponent<Rigidbody2D>())
                {
                    // Each force uses ForceMode2D.Force once, so it acts for a single physics
                    // step. The sums are: direction 0 gives (-1200, 900), a high arc; direction 1
                    // gives (-1600, 0), straight left; direction 2 gives (-1200, 380), a flatter
                    // arc.
                    if (randDir == 0)
                    {
                        print(0);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 900f, ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1200, ForceMode2D.Force);
                    }

                    if (randDir == 1)
                    {
                        print(1);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1600, ForceMode2D.Force);
                    }

                    if (randDir == 2)
                    {
                        print(2);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 500f, ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -.1f) * 1200, ForceMode2D.Force);
                    }

                }
            }
        }
    }
    #endregion
    public override void StopAllInvoke()
    {
        // Order: base teardown, scream stopped, pending stream start killed, stream ended, then
        // every remaining coroutine on this object stopped.
        base.StopAllInvoke();

        StopCoroutine("MonsterScream");

        DOTween.Kill(1);

        DelayedStopStream();

        StopAllCoroutines();

    }
    public void FinishSceneWin()
    {
        AnalyticsManager.LogEvent("Fight_Stone", "Finish");

        Debug.Log("Event sended WINNER");
    }

    public void FinishSceneFail()
    {
        AnalyticsManager.LogEvent("Fight_Stone", "Finish: FAIL");

        Debug.Log("Event sended LOOSER");
    }
}
