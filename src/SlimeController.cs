/*
 * A slime boss: it plays a voice line on start and drifts left at one unit per second each frame.
 * It destroys itself with a sound and a pooled "SlimeCloud" when it touches the hero, who then
 * gets OnBossWin, or a Box, or when the fight controller raises DestroyAllBoss.
 */
using OBTAVEL;
using UnityEngine;

public class SlimeController : AAllFightBossController
{
    public Spine.Unity.SkeletonAnimation anim;
    private Transform transf;
    private GameObject splash;

    public void Start()
    {
        AudioController.Play("golos 4").Volume(2f).Start();
        transf = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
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
        // Multiplying by Time.deltaTime keeps the speed independent of frame rate; Translate moves
        // in local space.
        transf.Translate(Vector2.left * 1f * Time.deltaTime);
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Personage"))
        {
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().OnBossWin();
        }

        if (collision.gameObject.tag.Equals("Box") && gameObject) DestroyHimself();
    }

    public override void DestroyHimself()
    {
        AudioController.PlaySound("slime", StreamGroup.FX, 1, false);
        PoolManager.GetObject("SlimeCloud", gameObject.transform.position);
        base.DestroyHimself();
    }

    /// <summary>
    /// A hero-caused removal plays the sound but spawns no cloud.
    /// </summary>
    public override void DestroyFromHero()
    {
        AudioController.PlaySound("slime", StreamGroup.FX, 1, false);
        base.DestroyFromHero();
    }
}
