/*
 * Bullet whose splash plays the slime sound and spawns a pooled SlimeCloud, cleaned up after 1.2
 * s.
 */
using OBTAVEL;
using UnityEngine;

public class C_SlimeBall_fight : ABullet_fight
{
	public override void Splash()
	{
		AudioController.PlaySound("slime");
		splash = PoolManager.GetObject("SlimeCloud", gameObject.transform.localPosition);
		Invoke("LateDestroySplash", 1.2f);
	}
}
