/*
 * Base for fight bosses: health is the fill of an Image, MinusHealth lowers it by 0.2 and raises
 * ShootInBoss, and a hit that finds it at or below minHealth raises BossDeath and destroys the
 * boss instead. Move runs each frame for subclasses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AAllFightBossController : MonoBehaviour
{
	public Image Health;//счетчик хп
	public int index;
	public delegate void CallBack();
	public static event CallBack BossDeath;
	public delegate void CallBack2(int index);
	/// <summary>
	/// Static, so all bosses share one list of listeners, and index tells them which boss sent it.
	/// </summary>
	public static event CallBack2 ShootInBoss;
	private float maxHealth=1;
	private float minHealth;
	private GameObject splashHit;

	private void Update()
	{
		Move();
	}
	//уничтожение гг на жнавр
	public virtual void DestroyFromHero()
	{
		if(BossDeath!=null)
		{
			BossDeath();
		}
		Destroy(gameObject);
	}
	public virtual void DestroyHimself()
	{
		Destroy(gameObject);
		if(ShootInBoss!=null)
		{
			ShootInBoss(index);
		}
	}
	//то как движется босс
	public virtual void Move()
	{
		
	}
	//уменьшение здоровья у босса
	public virtual void MinusHealth()
	{
		if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("shot"))
		{
			OBTAVEL.AudioController.PlaySound("shot", OBTAVEL.StreamGroup.FX, 1f, false);
		}
		// Checked before subtracting, so the hit that drains the bar does not kill; the next one
		// does.
		if (Health.fillAmount <= minHealth)
		{
			Health.fillAmount = 0;
			DestroyFromHero();
		}
		else
		{
			Health.fillAmount -= 0.2f;
			if(ShootInBoss!=null)
			{
				ShootInBoss(index);
			}
		}
	}
	
	//то что при попадании гг в босса происходит (полет искр)
	public void Splash(Transform transf)
	{
		splashHit = PoolManager.GetObject("SparksExplosionBigger", transf.position);
	}
	public virtual void OnCollisionEnter2D(Collision2D collision)
	{
		
	}

	public virtual void OnTriggerEnter2D(Collider2D collision)
	{

	}
}
