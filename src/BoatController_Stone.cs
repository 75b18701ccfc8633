/*
 * Models a boat that takes meteor hits. Before the boss-time event, each meteor collision crashes
 * the meteor, shows fire and nudges the boat down and left. On the fifth counted hit the boat
 * explodes, sinks out of view and releases its passengers. After the boss-time event, meteors that
 * touch the boat are only extinguished. The sinking tween ends by calling the stone fight
 * controller's FinalCheck and then destroying the boat.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.Extensions;
using System.Collections.Generic;
using UnityEngine;

public class BoatController_Stone : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public ParticleSystem fire;
    public List<GameObject> pers;
    public Sprite broken_boat;
    public GameObject explosionPref;

    private WaitForSeconds waiter1 = new WaitForSeconds(3);

    private Collider2D collider;
    private int stoneHitCount = 0;
    /// <summary>
    /// The hit counter is compared with this threshold using &gt;=, so the explosion sequence
    /// starts on the fifth counted meteor collision.
    /// </summary>
    private int stoneHitCountBeforeFire = 5;
    private bool fiery = false;
    private bool isFinal = false;
    private Transform transf;

    private void Awake()
    {
        collider = GetComponent<Collider2D>();
        transf = GetComponent<Transform>();
    }

    private void OnEnable()
    {
        SuperFightController.BossTime += OnTimeFinished;
    }

    private void OnDisable()
    {
        SuperFightController.BossTime -= OnTimeFinished;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The branch depends on isFinal, which OnTimeFinished sets. Before that, meteors are
        // crashed and counted; after it they are only extinguished.
        if (!isFinal)
        {
            if (collision.gameObject.tag.Equals("Meteor"))
            {
                collision.gameObject.GetComponent<C_Stone_superFight>().CrashBullet();
                // Once fiery is set, later meteors are still crashed but are not counted and do
                // not move the boat.
                if (!fiery)
                {
                    stoneHitCount++;
                    PlayFire();
                    // Each step moves 0.2 left and 0.2 down over one second. On the fifth hit,
                    // FinalDown calls DOKill at once and replaces this step, so at most four steps
                    // finish, for an offset of (-0.8, -0.8).
                    DownOnOneStep();
                    if (stoneHitCount >= stoneHitCountBeforeFire)
                    {
                        fiery = true;
                        StopFire();
                        Explosion();
                        FinalDown();
                        UnhookPersFinal();
                    }
                }
            }
        }
        else
        {
            if (collision.gameObject.tag.Equals("Meteor"))
            {
                collision.gameObject.GetComponent<C_Stone_superFight>().ExtinguishBullet();
            }
        }
    }

    private void Explosion()
    {
        AudioController.Play("ydar").SetGroup(StreamGroup.FX).Start();

        GameObject explosion = Instantiate(explosionPref);
        explosion.transform.position = this.transform.position;
        ParticleSystem particle = explosion.GetComponent<ParticleSystem>();
        var renderer = particle.GetComponent<Renderer>();
        renderer.sortingOrder = 200;
        // Direct children get sorting order 200 as well. The loop expects every child to carry a
        // ParticleSystem with a Renderer.
        for (int i = 0; i < explosion.transform.childCount; i++)
        {
            particle = explosion.transform.GetChild(i).GetComponent<ParticleSystem>();
            renderer = particle.GetComponent<Renderer>();
            renderer.sortingOrder = 200;
        }
    }
    
    private void DownOnOneStep()
    {
        // Killing the running tween stops steps from competing. The target comes from the current
        // position, so a step that is cut off leaves the boat part way and the next step starts
        // from there.
        transf.DOKill();
        transf.DOLocalMove(new Vector3(transf.localPosition.x - 0.2f, transf.localPosition.y - 0.2f), 1f);
    }

    private void FinalDown()
    {
        transf.DOKill();
        // The collider is turned off so that no more meteors collide while the boat sinks.
        collider.enabled = false;
        // The boat sinks to local y -6 over six seconds. Only after that is FinalCheck called and
        // the boat destroyed.
        transf.DOLocalMoveY(-6f, 6f).OnComplete(() =>
        {
            FightSuper_Stone_Controller.Instance.FinalCheck();
            Destroy(this.gameObject);
        });
    }

    public void UnhookPersFinal()
    {
        foreach (GameObject p in pers)
        {
            p.SetActive(true);
            // Unparenting is done first so the passengers are not destroyed along with the boat.
            p.transform.SetParent(null);
            p.GetComponent<Pers_fightSuper_water>().MoveOutOffScreen();
        }
    }

    private void PlayFire()
    {
        // The check keeps repeated hits from restarting a fire effect that is already playing.
        if (!fire.isPlaying)
        {
            fire.Play();
        }
    }

    private void StopFire()
    {
        fire.Stop();
    }

    private void OnTimeFinished()
    {
        isFinal = true;
        // This cancels any pending Invoke calls and coroutines on this component before the fire
        // is stopped.
        CancelInvoke();
        StopAllCoroutines();
        StopFire();
    }

    private void EndFinalDown()
    {
        FightSuper_Stone_Controller.Instance.FinalCheck();
        Destroy(this.gameObject);
    }
}
