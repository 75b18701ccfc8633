/*
 * Bullet whose splash plays "vzriv 2" and takes a pooled Smoke effect at the bullet.
 */
using OBTAVEL;
using UnityEngine;

public class C_Sosulka_fight : ABullet_fight
{
    public override void Splash()
    {
        AudioController.PlaySound("vzriv 2");
        splash = PoolManager.GetObject("Smoke", gameObject.transform.localPosition);

    }
}
