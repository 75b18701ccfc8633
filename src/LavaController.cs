/*
 * Boss that slides left at one unit per second and blows up on contact. Touching a Personage
 * destroys it and reports a boss win to the hero; touching a Box just destroys it. Destruction
 * plays a big blast sound and spawns a pooled blast before the base class handles removal, and
 * AllFightController.DestroyAllBoss triggers the same path.
 */
using UnityEngine;
using OBTAVEL.Audio;
using Spine.Unity;

public class LavaController : AAllFightBossController 
{
    public SkeletonAnimation anim;
    Transform transf;
    GameObject splash;

    public void Start() 
    {
        AudioControllerBase.Play("golos 1").Volume(2).Start();
        // Move runs from Update, which starts only after Start has cached this transform.
        transf = gameObject.GetComponent<Transform>();
    }

    private void Update()
    {
        Move();
    }

    private void OnEnable()
    {
        AllFightController.DestroyAllBoss += DestroyHimself;
    }

    private void OnDisable()
    {
        AllFightController.DestroyAllBoss -= DestroyHimself;
    }

    public override void Move()
    {
        transf.Translate(Vector2.left * 1 * Time.deltaTime);
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Personage"))
        {
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().OnBossWin();
        }
        if (collision.gameObject.tag.Equals("Box") && gameObject != null)
        {
            DestroyHimself();
        }
    }

    public override void DestroyHimself()
    {
        OBTAVEL.AudioController.PlaySound("mt_boom_big", OBTAVEL.StreamGroup.FX, 1, false);

        PoolManager.GetObject("meteor_blast_big", gameObject.transform.position);
        base.DestroyHimself();
    }

    public override void DestroyFromHero()
    {
        OBTAVEL.AudioController.PlaySound("mt_boom_big", OBTAVEL.StreamGroup.FX, 1, false);
        base.DestroyFromHero();
    }
}
