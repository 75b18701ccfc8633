/*
 * Bullet whose splash spawns a SlugCloud cleaned up after 1.4 s; a click raises the static
 * ShotInSpike event before the bullet is destroyed.
 */
using OBTAVEL;
using UnityEngine;

public class C_SlugSpike_fight : ABullet_fight
{
    public static event Callback ShotInSpike;

    public override void Splash()
    {
        AudioController.PlaySound("kolyska");
        splash = PoolManager.GetObject("SlugCloud", gameObject.transform.localPosition);
        Invoke("LateDestroySplash", 1.4f);
    }

    public override void OnMouseDown()
    {
        if (ShotInSpike != null)
        {
            ShotInSpike();
        }
        DestroyBullet();
    }
}
