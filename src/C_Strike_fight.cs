/*
 * Bullet whose splash plays the electric impulse sound, takes a pooled Hit_Electric effect and
 * schedules its cleanup after 1.2 s.
 */
using OBTAVEL;
using UnityEngine;

public class C_Strike_fight : ABullet_fight
{
    public override void Splash()
    {
        AudioController.PlaySound("electric-impulse-remade");
        splash = PoolManager.GetObject("Hit_Electric", gameObject.transform.localPosition);
        Invoke("LateDestroySplash", 1.2f);
    }
}
