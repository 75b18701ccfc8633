/*
 * Controls a small tappable cloud. Move flies it along a curve, then starts rain and a coroutine
 * that shows a hint hand after ten idle seconds. Enough taps raise ShotIn and TapOn, launch a
 * star, spawn smoke, lower the water controller's small-cloud count and deactivate the object. The
 * boss-time event shuts the cloud down the same way, without the star or events.
 * C_Game_Controller's countHintHand and handCloudShowed coordinate the hint across clouds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL;

public class CloudSmallController : MonoBehaviour {

    public GameObject handPrefab;
    /// <summary>
    /// Taps are compared with ==, so a value of zero or less never matches.
    /// </summary>
    public int countTapToDestroy;

    private Transform posMoveStar;

    private GameObject hand;
    private int timer=0;
    public ParticleSystem rain;
    public ParticleSystem cloud;

    private Transform[] posesToMove;

    public delegate void Callback();
    public static event Callback RainStarted;
    public static event Callback TapOn;
    public static event Callback ShotIn;

    private Transform transf;
    Collider2D collider;
    GameObject smoke;
    GameObject star;

    private int countTap = 0;

    WaitForSeconds waiter = new WaitForSeconds(1f);


    private void Awake()
    {
        transf = GetComponent<Transform>();
        collider = GetComponent<Collider2D>();

        posesToMove = new Transform[2];
        // GameObject.Find returns null for a missing name, so these scene objects must exist or
        // Awake throws.
        posMoveStar = GameObject.Find("posMoveStars").transform;
        posesToMove[0] = GameObject.Find("pos1cloudPath").transform;
        posesToMove[1] = GameObject.Find("pos2cloudPath").transform;
    }
    private void OnEnable()
    {
        // A cleared cloud turns its collider off before deactivating, so a reactivated cloud can
        // be tapped again.
        collider.enabled = true;
        SuperFightController.BossTime += OnTimeFinished;
    }

    private void OnDisable()
    {
        SuperFightController.BossTime -= OnTimeFinished;
    }

    public void Move()
    {
        var path = new Vector3[] { posesToMove[0].position, new Vector3(posesToMove[1].position.x+Random.Range(2,-2), 
            posesToMove[1].position.y + Random.Range(2, -2)) };
        // Three-second Catmull-Rom flight; the hint countdown and rain begin only when the cloud
        // arrives.
        transf.DOPath(path, 3, PathType.CatmullRom).OnComplete(() =>
        {
            StartCoroutine("StartHand");
            EnableRain(true);
        });
    }




    private void CreateHand()
    {
        // The increment below stops other clouds from creating a second hand, and handCloudShowed
        // blocks hints after any teardown.
        if(C_Game_Controller.Instance.countHintHand==0 && !C_Game_Controller.Instance.handCloudShowed)
        {
            hand = Instantiate(handPrefab);
            hand.transform.position = this.transform.position;
            hand.transform.SetParent(this.transform);
            hand.transform.localPosition = new Vector3(0, 0, -7);
            C_Game_Controller.Instance.countHintHand++;
        }
    }

    private void DestroyHand()
    {
        C_Game_Controller.Instance.handCloudShowed = true;
        C_Game_Controller.Instance.countHintHand = 0;
        timer = 0;
        Destroy(hand);
    }

    IEnumerator StartHand()
    {
        while(true)
        {
            // Idle seconds count only while no hand is out; while another cloud holds one, the
            // loop waits and keeps its count.
            if(C_Game_Controller.Instance.countHintHand==0)
            {
                yield return waiter;
                timer++;
                if(timer>=10)
                {
                    break;
                }
            }
            else
            {
                yield return waiter;
            }
        }

        timer = 0;
        CreateHand();
    }
    private void OnMouseDown()
    {
        countTap++;
        // With countTapToDestroy 3, the third tap runs the clear sequence and resets countTap to
        // 0.
        if(countTap==countTapToDestroy)
        {
            if (ShotIn != null) { ShotIn(); }
            PlayStar();

            StopCoroutine("StartHand");
            timer = 0;
            DestroyHand();
            countTap = 0;
            smoke=PoolManager.GetObject("SmokeWhite", transf.position);
            
            FightSuper_Water_Controller.Instance.DescreaseSmallClouds();
            collider.enabled = false;
            EnableRain(false);
            EnableCloud(false);
            if (TapOn != null){TapOn();}
            Destroy();
        }
        
       
        
    }

    private void EnableRain(bool enable)
    {
        // In the final phase rain never starts and RainStarted is not raised; otherwise
        // RainStarted fires on enable and disable calls alike.
        if (!FightSuper_Water_Controller.Instance.isFinal)
        {
            if (enable)
            {
                rain.Play();
            }

            if (RainStarted != null) { RainStarted(); }
        }

        if(!enable)
        {
            rain.Stop();
        }
    }


    private void EnableCloud(bool enable)
    {
        if (enable)
        {
            cloud.Play();
        }
        else
        {
            cloud.Stop();
        }
    }

    public void PlayStar()
    {
        OBTAVEL.Audio.AudioControllerBase.Play("Star").SetGroup(StreamGroup.FX).Start();
        Vector3 starPosition = this.transform.position;
        starPosition.y += 2;
        star =PoolManager.GetObject("StarResult", starPosition);
        string starName = "StarResult_d1";
        // Falls back to the second pool name when the first yields nothing.
        star = star == null ? PoolManager.GetObject(starName, starPosition) : star;
        if (star != null)
        {
            star.transform.position = starPosition;
            star.transform.DOMove(posMoveStar.position, 2f, false);
        }
        else
        {
            Debug.LogError("PoolManager未找到这个池对象");
        }
    }
    void Destroy()
    {
        StopCoroutine("StartHand");
        DestroyHand();
        timer = 0;
        // Kills the path tween so an unfinished flight cannot run its OnComplete after the object
        // is deactivated.
        transf.DOKill();
        gameObject.SetActive(false);
    }

    void OnTimeFinished()
    {
        
        StopCoroutine("StartHand");
        DestroyHand();
        timer = 0;
        collider.enabled = false;
        CancelInvoke();
        StopAllCoroutines();
        EnableRain(false);
        Destroy();
    }
}
