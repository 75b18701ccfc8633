/*
 * Bullet whose splash plays "vzriv 2", takes a pooled Smoke_dark effect and schedules its cleanup
 * after 1.2 s.
 */
using OBTAVEL;
using UnityEngine;

public class C_Spider_bullet_fight : ABullet_fight
{
    public override void Splash()
    {
        AudioController.PlaySound("vzriv 2");
        splash = PoolManager.GetObject("Smoke_dark", gameObject.transform.localPosition);
        Invoke("LateDestroySplash", 1.2f);
    }
}
