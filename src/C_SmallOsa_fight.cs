/*
 * Bullet whose splash plays the slime sound, takes a pooled SlimeCloud and cleans it up after 1.4
 * s.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class C_SmallOsa_fight : ABullet_fight
{
	public override void Splash()
	{
		AudioController.PlaySound("slime");
		splash = PoolManager.GetObject("SlimeCloud", gameObject.transform.localPosition);
	    Invoke("LateDestroySplash", 1.4f);
    }


}
