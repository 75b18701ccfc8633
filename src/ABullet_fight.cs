/*
 * A pooled boss projectile that goes back to the pool when tapped or when it hits the ground, the
 * hero or any hero attack. Hitting the hero raises ShotInPlayer first. Subclasses provide the
 * visual splash through Splash.
 */
using OBTAVEL;
using System;
using UnityEngine;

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
        CrashBullet(collision.gameObject.tag);
    }
    public virtual void Splash()
    {

    }
    public void CrashBullet(string otherTag)
    {
        Vibration.Vibrate(30);
        // Collisions with tags not listed here leave the bullet alive.
        if (otherTag.Equals("Ground"))
        {
            print(otherTag);
            DestroyBullet();
        }
        else if (otherTag.Equals("Personage"))
        {
            // Raised before the bullet returns to the pool.
            if (ShotInPlayer != null)
            {
                ShotInPlayer();
            }
            DestroyBullet();
        }
        else if (otherTag.Equals("Scream"))
        {
            DestroyBullet();
        }
        else if (otherTag.Equals("Mouses"))
        {
            DestroyBullet();
        }
        else if (otherTag.Equals("Aura"))
        {
            DestroyBullet();
        }
        else if (otherTag.Equals("Fire"))
        {
            DestroyBullet();
        }
        else if (otherTag.Equals("Web"))
        {
            DestroyBullet();
        }
        else if (otherTag.Equals("Liser"))
        {
            DestroyBullet();
        }
        else if (otherTag.Equals("BlueCore"))
        {
            DestroyBullet();
        }
        else if (otherTag.Equals("FireBall"))
        {
            DestroyBullet();
        }
    }

    /// <summary>
    /// Requires splash to be assigned and to carry a PoolObject component.
    /// </summary>
    public virtual void LateDestroySplash()
    {
        splash.gameObject.GetComponent<PoolObject>().ReturnToPool();
    }

    /// <summary>
    /// The bullet needs a PoolObject component. Splash runs before the bullet is returned to the
    /// pool.
    /// </summary>
    public virtual void DestroyBullet()
    {
        Splash();
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }
}
