/*
 * Removes this projectile when its trigger touches a "Fire"-tagged collider. It vibrates, plays a
 * sound, spawns pooled smoke, then deactivates the object.
 */
using OBTAVEL;
using UnityEngine;

public class Sosulka_stream_superFight_controller : MonoBehaviour
{
	private GameObject splash;

    public void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag.Equals("Fire"))
		{
            CrashBullet();
		}
	}

	public void CrashBullet()
	{
		OBTAVEL.Vibration.Vibrate(30L);
		DestroyBullet();
	}

	public virtual void DestroyBullet()
	{
		Splash();
		gameObject.SetActive(false);
	}

	public void Splash()
	{
		OBTAVEL.AudioController.PlaySound("vzriv 2", OBTAVEL.StreamGroup.FX, 1f, false);
		// The smoke is placed at localPosition, which equals the world position only when no
		// parent offsets it.
		splash = PoolManager.GetObject("Smoke", transform.localPosition);
	}
}
