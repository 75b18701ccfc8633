using OBTAVEL;
using System;
using UnityEngine;

/// <summary>
/// Boss bullet: returns to the pool on any listed tag or when tapped, and reports hits on the
/// player.
/// </summary>
public class ABullet_fight : MonoBehaviour
{
    public delegate void Callback();

    public static event Callback ShotInPlayer;

    public static event Callback LastShotInPlayer;


    [HideInInspector] public GameObject splash;
    /// <summary>
    /// A tap destroys the bullet, which calls Splash.
    /// </summary>
    public virtual void OnMouseDown()
    {
        DestroyBullet();
    }
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        // Tags not listed in CrashBullet leave the bullet alive.
        CrashBullet(collision.gameObject.tag);
    }
    public virtual void Splash()
    {

    }
    public void CrashBullet(string obj)
    {
        Vibration.Vibrate(30);
        if (obj.Equals("Ground"))
        {
            print(obj);
            DestroyBullet();
        }
        else if (obj.Equals("Personage"))
        {
            if (ShotInPlayer != null)
            {
                // Only a Personage contact raises ShotInPlayer; every other listed tag just
                // removes the bullet.
                ShotInPlayer();
            }
            DestroyBullet();
        }
        else if (obj.Equals("Scream"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Mouses"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Aura"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Fire"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Web"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("Liser"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("BlueCore"))
        {
            DestroyBullet();
        }
        else if (obj.Equals("FireBall"))
        {
            DestroyBullet();
        }
    }

    public virtual void LateDestroySplash()
    {
        splash.gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    public virtual void DestroyBullet()
    {
        // Splash runs before the object is handed back to the pool.
        Splash();
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }
}
