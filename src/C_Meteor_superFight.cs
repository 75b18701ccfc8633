using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

/// <summary>
/// Meteor projectile of the lava boss's super fight. A tap scores it and sends a star to
/// "posMoveStars"; striking a house bursts it; the hose's water puts it out.
/// </summary>
public class C_Meteor_superFight : MonoBehaviour
{
    public ParticleSystem fire;

    public delegate void Callback();

    public static event Callback ShotIn;

    Transform posMoveStar;

    void Awake()
    {
        posMoveStar = GameObject.Find("posMoveStars").transform;
    }

    /// <summary>
    /// ShotIn is raised before the star, the sound and the burst.
    /// </summary>
    public void OnMouseDown()
    {
        if (ShotIn != null)
        {
            ShotIn();
        }

        PlayStar();
        AudioController.PlaySound("mt_fight");
        CrashBullet();
    }

    /// <summary>
    /// A house counts the strike itself; the meteor bursts on it.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        CrashBullet();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        ExtinguishBullet();
    }

    void CrashBullet()
    {
        Splash();
        // The meteor goes back to the pool after Splash has read its transform.
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    void PlayStar()
    {
        AudioControllerBase.Play("Star").SetGroup(StreamGroup.FX).Start();

        Vector3 posStar = gameObject.transform.position;
        // The star spawns 2 units above the meteor and moves to posMoveStars over 2 s.
        posStar.y = posStar.y + 2f;
        GameObject star = PoolManager.GetObject("StarResult", posStar);
        star = star == null ? PoolManager.GetObject("StarResult_d1", posStar) : star;
        star.transform.DOMove(posMoveStar.position, 2f);
    }

    void ExtinguishBullet()
    {
        fire.Stop();
        PoolManager.GetObject("SmokeColumnWhite", gameObject.transform.position);

        // The meteor is only deactivated here, not returned to the pool.
        gameObject.SetActive(false);
    }

    void Splash()
    {
        AudioController.PlaySound("mt_boom_small");

        // Scale x picks the blast size: 1 or more gives the big blast.
        string blast = gameObject.transform.localScale.x >= 1 ? "meteor_blast_big" : "meteor_blast_small";
        GameObject splash = PoolManager.GetObject(blast, gameObject.transform.position);
        splash.transform.position = gameObject.transform.position;
    }
}
