/*
 * Runs the stone monster's super fight without the ABossFight base. Start loops a scream every 15
 * seconds, calls GoBullet every second after 3 seconds, and calls GoBulletUp every 2 seconds after
 * 1 second. GoBullet spawns a random pooled projectile at one of four points, calls CreateHand on
 * it and pushes it left. GoBulletUp plays the attack animation and, 0.3 seconds later, throws a
 * projectile up and right from the boss. SuperFightController.BossTime or
 * FightSuper_Stone_Controller.BoatFinished stops it all.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;
using Spine.Unity;

public class StoneMonster_superFight_controller : MonoBehaviour
{
    public GameObject[] PrefabBulletsNames;
    bool canCreateBullet = true;

    public SkeletonAnimation animator;

    public Transform start_pos_boss;
    public Transform[] start_poses;

    GameObject water;
    GameObject bullet;
    GameObject bullet2;
    ParticleSystem particle;


    Quaternion startRotat;

    // Use this for initialization
    void Start()
    {
        StartCoroutine("MonsterScream");

        InvokeRepeating("GoBullet", 3f, 1f);
        InvokeRepeating("GoBulletUp", 1f, 2f);

    }

    #region SOUND
    IEnumerator MonsterScream()
    {
        float repeatRate = 15f;
        while (true)
        {
            OBTAVEL.Audio.AudioControllerBase.Play("big monster3").SetVolume(1).SetGroup(StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }

    }
    #endregion



    private void OnEnable()
    {
        SuperFightController.BossTime += OnTimeFinished;
        FightSuper_Stone_Controller.BoatFinished += OnTimeFinished;
    }

    private void OnDisable()
    {
        SuperFightController.BossTime -= OnTimeFinished;
        FightSuper_Stone_Controller.BoatFinished -= OnTimeFinished;
    }

    #region GoBullet

    public void HitSuperAnim()
    {
        animator.state.SetAnimation(0, "huk_superhit", false);
    }

    public void GoBullet()
    {
        if (canCreateBullet)
        {
            int randDir = Random.Range(0, 3);
            // The int Random.Range excludes its upper bound, so randPos is 0–3 and randBull is 0
            // or 1. start_poses therefore needs four entries and PrefabBulletsNames two.
            int randPos = Random.Range(0, 4);
            int randBull = Random.Range(0, 2);
            bullet = PoolManager.GetObject(PrefabBulletsNames[randBull].name, start_poses[randPos].position);
            bullet.GetComponent<C_Stone_superFight>().CreateHand();
            if (bullet.GetComponent<Rigidbody2D>())
            {
                // The pushes are weaker than in the regular fight. Direction 0 sums to (-200,
                // 100), 1 to (-300, 0) and 2 to (-200, 80).
                if (randDir == 0)
                {
                    print(0);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 100, ForceMode2D.Force);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 200, ForceMode2D.Force);
                }

                if (randDir == 1)
                {
                    print(1);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 300, ForceMode2D.Force);
                }

                if (randDir == 2)
                {
                    print(2);
                    bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 100, ForceMode2D.Force);
                    bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -.1f) * 200, ForceMode2D.Force);
                }

            }
        }
    }

    #region Bullets

    public void GoBulletUp()
    {
        if (canCreateBullet)
        {
            int randDir = Random.Range(0, 3);
            animator.state.SetAnimation(0, "ataka", false);
            // The throw waits 0.3 seconds, ignoring time scale, so it follows the start of the
            // attack animation. Its forces sum to (1500, 1800), up and to the right.
            DOVirtual.DelayedCall(0.3f, () =>
            {
                AudioController.PlaySound("mt_fly", StreamGroup.FX, 1f, false);
                int randPref = Random.Range(0, 2);
                bullet2 = PoolManager.GetObject(PrefabBulletsNames[randPref].name, start_pos_boss.position);
                bullet2.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 1800f, ForceMode2D.Force);
                bullet2.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 1500, ForceMode2D.Force);
            }, true);
        }
    }
    #endregion


    #endregion




    void OnTimeFinished()
    {
        // CancelInvoke stops both repeating attacks and StopAllCoroutines ends the scream loop. A
        // 0.3 second throw that is already queued still fires.
        CancelInvoke();

        StopAllCoroutines();
    }

}
