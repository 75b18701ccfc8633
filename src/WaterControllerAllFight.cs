/*
 * Moves a boss leftward each frame. It removes the boss with an explosion sound and smoke when it
 * touches a Box, or a Personage, which then gets OnBossWin, for both 2D and 3D collisions. The
 * health bar drops 0.1 per MinusHealth, and the global DestroyAllBoss event also removes it.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using OBTAVEL.Audio;

public class WaterControllerAllFight : AAllFightBossController {
    public Spine.Unity.SkeletonAnimation anim;
    public float speed = 1f;
    Transform transf;
    GameObject splash;

    public void Start() {
        AudioControllerBase.Play("golos 1").Volume(2).Start();
        transf = gameObject.GetComponent<Transform>();
    }

    void Update() {
        Move();
    }

    void OnEnable() {
        AllFightController.DestroyAllBoss += DestroyHimself;
    }

    void OnDisable() {
        AllFightController.DestroyAllBoss -= DestroyHimself;
    }

    public override void Move() {
        // Translate works in local space by default, so the heading follows the object's rotation;
        // speed is in units per second.
        transf.Translate(Vector2.left * speed * Time.deltaTime);
    }

    public override void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag.Equals("Personage")) {
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().OnBossWin();
        }
        // A Unity object tests false once destroyed.
        if (collision.gameObject.tag.Equals("Box") && gameObject) {
            DestroyHimself();
        }
    }

    #region 3d func
    public void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag.Equals("Personage")) {
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().OnBossWin();
        }
        if (collision.gameObject.tag.Equals("Box") && gameObject) {
            DestroyHimself();
        }
    }
    #endregion

    public override void MinusHealth() {
        // The hit that brings the fill to zero does not destroy; only the next one, finding it at
        // or below zero, calls DestroyFromHero.
        if (Health.fillAmount <= 0) {
            Health.fillAmount = 0;
            DestroyFromHero();
        } else Health.fillAmount -= 0.1f;
    }

    public override void DestroyHimself() {
        AudioController.PlaySound("vzriv 2", StreamGroup.FX, 1f, false);
        PoolManager.GetObject("Smoke", gameObject.transform.position);
        base.DestroyHimself();
    }

    public override void DestroyFromHero() {
        AudioController.PlaySound("vzriv 2", StreamGroup.FX, 1f, false);
        base.DestroyFromHero();
    }
}
