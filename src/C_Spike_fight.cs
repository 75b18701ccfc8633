/*
 * Spike bullet: its splash uses the "kolyska" sound and a SlimeCloud cleared after 1.4 s; a click
 * raises this class's own ShotInSpike, then destroys it.
 */
using OBTAVEL;
using UnityEngine;

public class C_Spike_fight : ABullet_fight
{
	public static event Callback ShotInSpike;

	public override void Splash()
	{
	    AudioController.PlaySound("kolyska");
		splash = PoolManager.GetObject("SlimeCloud", gameObject.transform.localPosition);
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
