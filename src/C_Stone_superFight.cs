/*
 * Pooled stone target with two endings. A click raises ShotIn, flies a star reward toward the
 * posMoveStars object, and destroys the stone: the hint hand is removed, a size-based blast plays
 * and the stone goes back to the pool. Entering any 2D trigger instead extinguishes it: the fire
 * stops, white smoke appears and the stone is only deactivated. CreateHand attaches a hint hand
 * only while the shared counter is zero and no stone hand has been shown. DestroyHand resets that
 * counter and marks the hand as shown.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class C_Stone_superFight : MonoBehaviour
{
    public GameObject handPrefab;
    public ParticleSystem fire;

    public delegate void Callback();

    public static event Callback ShotIn;

    private WaitForSeconds waiter = new WaitForSeconds(1f);
    Transform posMoveStar;
    GameObject star;
    GameObject hand;
    int timer;
    GameObject splash;
    void Awake()
    {
        // Needs a scene object named exactly posMoveStars, otherwise reading its transform throws.
        posMoveStar = GameObject.Find("posMoveStars").transform;
    }

    public void OnMouseDown()
    {
        if (ShotIn != null)
        {
            ShotIn();
        }

        PlayStar();
        AudioController.PlaySound("mt_fight");
        DestroyBullet();

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        ExtinguishBullet();
    }

    public void CreateHand()
    {
        // The counter lets only one stone get a hand at a time; once DestroyHand sets
        // handStoneShowed, no later stone creates one.
        if (C_Game_Controller.Instance.countHintHand == 0 && !C_Game_Controller.Instance.handStoneShowed)
        {
            hand = Instantiate(handPrefab);
            hand.transform.position = gameObject.transform.position;
            hand.transform.SetParent(gameObject.transform);
            // Centered on the stone with z -7 so the hand sits in front of it.
            hand.transform.localPosition = new Vector3(0f, 0f, -7f);
            C_Game_Controller.Instance.countHintHand++;
        }
    }

    void DestroyHand()
    {
        timer = 0;
        C_Game_Controller.Instance.handStoneShowed = true;
        C_Game_Controller.Instance.countHintHand = 0;
        Destroy(hand);
    }

    public void CrashBullet()
    {
        DestroyBullet();
    }

    void DestroyBullet()
    {
        DestroyHand();
        Splash();
        gameObject.GetComponent<PoolObject>().ReturnToPool();

    }

    public void PlayStar()
    {
        AudioControllerBase.Play("Star").SetGroup(StreamGroup.FX).Start();

        Vector3 posStar = gameObject.transform.position;
        posStar.y = posStar.y + 2f;
        star = PoolManager.GetObject("StarResult", posStar);

        var nameOfStar = "StarResult_d" + C_Game_Controller.Instance.level.ToString();

        // If the pool gives no "StarResult", a level-specific name is tried, e.g. level 2 gives
        // "StarResult_d2".
        star = star == null ? PoolManager.GetObject(nameOfStar, posStar) : star;
        star.transform.DOMove(posMoveStar.position, 2f);
    }


    public void ExtinguishBullet()
    {
        fire.Stop();
        PoolManager.GetObject("SmokeColumnWhite", gameObject.transform.position);

        gameObject.SetActive(false);

    }

    private void Splash()
    {
        AudioController.PlaySound("mt_boom_small");

        // E.g. localScale.x 1.2 picks the big blast, 0.8 the small one.
        var isBig = gameObject.transform.localScale.x >= 1;

        if (isBig)
        {
            splash = PoolManager.GetObject("meteor_blast_big", gameObject.transform.localPosition);
            // The pool is given the local position, so the world position is set again here to
            // place the blast on the stone.
            splash.transform.position = gameObject.transform.position;
        }
        else
        {
            splash = PoolManager.GetObject("meteor_blast_small", gameObject.transform.localPosition);
            splash.transform.position = gameObject.transform.position;
        }
    }
}
