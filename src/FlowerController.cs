/*
 * A boss in the all-bosses fight. It slides left at 1 unit/s each frame. Touching the hero
 * destroys it and reports a boss win; touching a Box, or the DestroyAllBoss event, only destroys
 * it. Each hit lowers the health bar by 0.1 until it hands off to DestroyFromHero.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using System;
using UnityEngine;
using Spine.Unity;

public class FlowerController :   AAllFightBossController
{
	public SkeletonAnimation anim;
	private Transform transf;
	private GameObject splash;
	 
    public void Start()
    { 
		AudioControllerBase.Play("golos 3").Volume(2).Start();
		transf = gameObject.GetComponent<Transform>();
    }
	
	// Update is called once per frame
	void Update () 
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
		transf.Translate(Vector2.left * 1f * Time.deltaTime);
	}
	
    public override void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag.Equals("Personage")) {
            // The boss is destroyed before the hero is told of the boss win.
            DestroyHimself();
            collision.gameObject.GetComponent<AHeroFight>().OnBossWin();
        }

        if (collision.gameObject.tag.Equals("Box") && gameObject) {

            DestroyHimself();
        }

       
    }

    public override void MinusHealth()
    {
        // The shot sound is not restarted while it is still playing, so rapid hits don't stack it.
        if (!AudioControllerBase.IsSoundPlaying("shot")) AudioController.PlaySound("shot", StreamGroup.FX);

        // The check runs before the decrement. From a full bar of 1, about ten hits empty it and
        // the next hit destroys the boss; float steps can leave a tiny remainder that costs one
        // more hit.
        if (Health.fillAmount <= 0)
        {
            Health.fillAmount = 0;
            DestroyFromHero();
        }
        else
        {
            Health.fillAmount -= 0.1f;
        }
    }


    public override void DestroyHimself()
    { 
        AudioController.PlaySound("kolyska", StreamGroup.FX);
        PoolManager.GetObject("SlimeCloud", gameObject.transform.position);
        base.DestroyHimself();
    }
    
    public override void DestroyFromHero()
    {
        base.DestroyFromHero();
        AudioController.PlaySound("kolyska", StreamGroup.FX);
    }

}
