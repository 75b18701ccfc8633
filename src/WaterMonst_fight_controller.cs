/*
 * Runs a water boss fight: it logs analytics at start and finish and loops a scream every 15 s
 * unless the hero has already won. Every 2 s, GoBullet rolls a random number that either starts a
 * 6-second water stream or throws a pooled physics bullet in one of three directions.
 * canCreateBullet is the shared gate: GoWater clears it for the stream's lifetime and
 * DelayedStopStream sets it again. StopAllInvoke halts all of this and runs the stream cleanup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class WaterMonst_fight_controller : ABossFight {
    #region private fields
    GameObject water;
    ParticleSystem particle;
    GameObject bullet;
    #endregion
    #region public fields
    public Transform posForBullet;
    #endregion

    #region monobeahaviours
    void Start() {
        AnalyticsManager.LogEvent("Fight_Water", "Start");

        if (!C_Game_Controller.Instance.hero_is_win)
            StartCoroutine("MonsterScream");

        // GoBullet runs every 2 s after a 2 s delay until CancelInvoke.
        InvokeRepeating("GoBullet", 2f, 2f);
    }
    #endregion
    #region coroutines
    IEnumerator GoWater() {
        // Clearing canCreateBullet blocks GoBullet for the 6 s the stream lasts.
        if (canCreateBullet) {
            StopBackInIdle();
            Fight_Controller.isStreamActive = true;
            PostEventStreamGo();
            canCreateBullet = false;

            AudioController.Play("wt_water_loop").SetGroup(StreamGroup.FX).Loop(true).Start();
            water = PoolManager.GetObject("WaterStream", start_pos.position);
            animator.state.SetAnimation(0, "attack_idel", true);

            yield return new WaitForSeconds(6);

            DelayedStopStream();
        }
    }

    IEnumerator MonsterScream() {
        float repeatRate = 15f;
        while (true) {
            AudioController.Play("big monster7").SetVolume(1).SetGroup(StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }
    }
    #endregion



    #region overriden functions
    #region animations
    public override void HitSuperAnim() {
        animator.state.SetAnimation(0, "hit_superhuk", false);
    }
    #endregion


    void DelayedStopStream() {
        animator.state.SetAnimation(0, "idel", true);
        AudioController.StopSound("wt_water_loop");

        Fight_Controller.isStreamActive = false;

        PostEventStreamStop();
        if (water != null)
            water.GetComponent<PoolObject>().ReturnToPool();

        canCreateBullet = true;
    }

    public void GoStream() {
        StartCoroutine(GoWater());
    }

    public override void GoBullet() {
        if (canCreateBullet) {
            // res ranges over 0–99; if indexStream were 20 and indexBullet 60, 20% of ticks would
            // start a stream, 40% throw a bullet and the rest do nothing.
            res = Random.Range(0, 100);
            int randDirection = Random.Range(0, 3);
            if (res < indexStream) {
                GoStream();
            } else if (res < indexBullet) {
                bullet = PoolManager.GetObject(PrefabBulletName2.name, posForBullet.position);
                // Without a Rigidbody2D the bullet is still spawned, but gets no animation, sound
                // or push.
                if (bullet.GetComponent<Rigidbody2D>()) {
                    animator.state.SetAnimation(0, "attack", false);
                    AudioController.PlaySound("sliz 2", StreamGroup.FX,1,false);
                    // Summing both forces, direction 0 pushes (-700, 200), direction 1 pushes
                    // (-900, -70) and direction 2 pushes (-900, 110).
                    if (randDirection == 0) {
                        print(0);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 200);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 700);
                    }
                    if (randDirection == 1) {
                        print(1);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 200);
                        bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -0.3f) * 900);
                    }
                    if (randDirection == 2) {
                        print(2);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 200);
                        bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -0.1f) * 900);
                    }
                }
            }
        }
    }

    public override void StopAllInvoke() {
        base.StopAllInvoke();
        StopCoroutine("MonsterScream");
        CancelInvoke();
        StopAllCoroutines();
        // StopAllCoroutines halts GoWater before it can end the stream itself, so this call resets
        // the stream state and canCreateBullet directly.
        DelayedStopStream();
    }

    public void FinishSceneWin() {
        AnalyticsManager.LogEvent("Fight_Water", "Finish");
        Debug.Log("Event sended WINNER");
    }

    public void FinishSceneFail() {
        AnalyticsManager.LogEvent("Fight_Water", "Finish: FAIL");
        Debug.Log("Event sended LOOSER");
    }
    #endregion   
}
