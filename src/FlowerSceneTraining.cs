/*
 * Runs a scripted training fight. Start freezes the boss animator, then plays two voice lines
 * chained by their clip lengths, then spawns a spike bullet every second. Events move the lesson
 * on. Shooting a spike switches to a strip every 10 s. Being webbed stops spawning and plays a
 * free hint. Breaking free shows the aura button and its hint. An active aura spawns a strip and
 * an inactive one cancels the repeats. A third web or a strip shot into the aura plays the final
 * line and marks training done.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlowerSceneTraining : MonoBehaviour
{
	
	public GameObject hand;
	public GameObject auraButton;
	List<Func<float>> chainOfFuncts;

    public Transform startPosStip;
    GameObject splash;
	public GameObject strip;
    public GameObject PrefabBulletName1;
    public GameObject PrefabBulletName2;
    public Animator BossAnim;
    public Transform start_pos;
    GameObject currentStrip;
    GameObject bullet;
	bool go = false;
	float message_duration;
    int countBraided = 0;
    bool startStreepInvoke = false;

    void Start( ) {
		BossAnim.SetBool("Stop",true);
		GoPlayTrainFirstPart();
	}
	
	void Update () {
		
	}

    void OnEnable()
    {
        C_Spike_fight.ShotInSpike += On_ShotInSpike;
        AHeroFight.WebInHero += On_WebInHero;
		AHeroFight.WebFreeOutHero += On_WebFreeOutHero;
		AHeroFight.AuraActive += On_AuraActive;
		AHeroFight.AuraDisactive += On_AuraDisactive;
		C_StripMove.ShotInAura += On_ShotInAura;
	}

    void OnDisable()
    {
        C_Spike_fight.ShotInSpike -= On_ShotInSpike;
        AHeroFight.WebInHero -= On_WebInHero;
	    AHeroFight.WebFreeOutHero -= On_WebFreeOutHero;
		AHeroFight.AuraActive -= On_AuraActive;
		AHeroFight.AuraDisactive -= On_AuraDisactive;
		C_StripMove.ShotInAura -= On_ShotInAura;
	}

	void On_ShotInAura()
	{
		// Unsubscribing here lets only the first aura shot run GoFinal.
		C_StripMove.ShotInAura -= On_ShotInAura;
		GoFinal();
	}

	void On_AuraDisactive()
	{
		// CancelInvoke stops whichever of the GoSpike or GoStrip repeats is running.
		CancelInvoke();
	}

	void On_AuraActive()
	{
		GoStrip();
	}

	void On_WebFreeOutHero()
	{
		GoAuraHint();
	}

	void On_WebInHero()
	{
        CancelInvoke();
        // The third web ends the lesson; the first two only replay the free-yourself hint.
        countBraided++;
        if (countBraided == 3)
        {
			GoFinal();
			return;
		}

		GoStripFreeHint();
	}

    void On_ShotInSpike()
    {
        CancelInvoke();
        // The first spike hit moves the lesson from spikes to strips.
        GoStripInvoke();
    }

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
          CheckCollision(collision.gameObject.tag);
    }
    public void CheckCollision(string otherTag)
    {
        // Vibrates for 30 ms on any collision, whatever the tag.
        Vibration.Vibrate(30);
    }
	
    void GoBullet(int rand)
    {
        // rad picks the spike's throw: 0 is a low, fast push left, 1 a high arc, and 2 a slightly
        // downward push.
        int rad = UnityEngine.Random.Range(0, 3);
        if (rand == 0 )
        {
              AudioController.PlaySound("sliz 3", StreamGroup.FX);
              BossAnim.SetTrigger("Shot");
              bullet = PoolManager.GetObject(PrefabBulletName1.name, start_pos.position);
              if (bullet.GetComponent<Rigidbody2D>())
              {
                if (rad == 0)
                {
                  bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 100, ForceMode2D.Force);
                  bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1200, ForceMode2D.Force);
                }
                if (rad == 1)
                {
                  print(1);
                  bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 700, ForceMode2D.Force);
                  bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 900, ForceMode2D.Force);
                }
                if (rad == 2)
                {
                  print(2);
                  bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 50, ForceMode2D.Force);
                  bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -0.3f) * 900, ForceMode2D.Force);
                }
              }
        }
        else if (rand == 1)
        {
             AudioControllerBase.Play("polzet").SetGroup(StreamGroup.FX).Loop(true).Start();
             // The strip is created with Instantiate rather than taken from the pool, and its
             // crawl sound loops.
             currentStrip = Instantiate(strip);
        }
    }
	
    /// <summary>
    /// Each step's return value is the number of seconds StartLevelActions waits before running the
    /// next step.
    /// </summary>
    public float GoSpikeInvoke()
    {
        InvokeRepeating("GoSpike",0,1f);
        return 1;
    }

	public float GoStripInvoke()
	{
		InvokeRepeating("GoStrip",0,10f);
		return 3;
	}
	
    void GoSpike()
    {
        GoBullet(0);
    }
	
	float GoStrip()
    {
      GoBullet(1);
      return 3;
    }
	
	float GoFirstPhrase()
    {
		float delay = 0;
		string locKey = "hp - 31";
		AudioClip clip = LocalizationManager.GetSound(locKey);
		AudioController.PlaySound(locKey, StreamGroup.FX);
		if (clip != null)
		{
			// The next step waits for the clip plus a 0.3 s pause, so a 2.5 s clip gives 2.8 s.
			// With no clip the delay stays 0 and the next step runs at once.
			delay = clip.length + 0.30f;
		}
        return delay;
    }

    float GoSecondPhrase()
    {
		AudioControllerBase.StopSound("hp - 31");
		float delay = 0;
		string locKey = "hp - 32";
		AudioClip clip = LocalizationManager.GetSound(locKey);
		AudioController.PlaySound(locKey, StreamGroup.FX);
		if (clip != null)
		{
			delay = clip.length + 0.30f;
		}
        return delay;
    }
	
	void GoFinal()
	{
		// Both hint lines are stopped so the final line doesn't overlap them.
		AudioControllerBase.StopSound("hp - 50");
		AudioControllerBase.StopSound("hp - 49");
		float delay = 0;
		string locKey = "hp - 34";
		AudioClip clip = LocalizationManager.GetSound(locKey);
		AudioController.PlaySound(locKey, StreamGroup.FX);
		if (clip != null)
		{
			delay = clip.length + 0.30f;
		}

		LoadNextLevel(delay);
    }

    float GoStripFreeHint()
    {
		AudioControllerBase.StopSound("hp - 50");
		float delay = 0;
		string locKey = "hp - 49";
		AudioClip clip = LocalizationManager.GetSound(locKey);
		AudioController.PlaySound(locKey, StreamGroup.FX);
		if (clip != null)
		{
			delay = clip.length + 0.30f;
		}
		return delay;
	}

	float GoAuraHint()
	{
		AudioControllerBase.StopSound("hp - 49");
		auraButton.gameObject.SetActive(true);
		float delay = 0;
		string locKey = "hp - 50";
		AudioClip clip = LocalizationManager.GetSound(locKey);
		AudioController.PlaySound(locKey, StreamGroup.FX);
		if (clip != null)
		{
			delay = clip.length + 0.30f;
		}
		return delay;
	}
	
	void LoadNextLevel(float delay)
	{
		// The done flag is set at once, not after the delay.
		C_Game_Controller.Instance.trainPlaygroundDone = true;
		DOVirtual.DelayedCall(delay, (() => { }));
	}

    void GoPlayTrainFirstPart()
    {
        float delay = 0f;
  
		delay = GoFirstPhrase();
		
        // The second phrase starts after the first one's delay, and spikes start after the
        // second's. Reassigning the captured delay only affects the inner call.
        DOVirtual.DelayedCall(delay, () => {
			
            delay = GoSecondPhrase();
            DOVirtual.DelayedCall(delay, () => {
                GoSpikeInvoke();
            });

        });

    }
	
	/// <summary>
	/// Queues the first lesson's steps in order: two phrases, spikes, a strip, then the two hints.
	/// </summary>
	void AddFunctionsToChainFirst()
	{
		chainOfFuncts.Add(GoFirstPhrase);
		chainOfFuncts.Add(GoSecondPhrase);
		chainOfFuncts.Add(GoSpikeInvoke);
		chainOfFuncts.Add(GoStrip); 
		chainOfFuncts.Add(GoStripFreeHint);   
		chainOfFuncts.Add(GoAuraHint);      
	}
	
	/// <summary>
	/// Calls each queued step in order and waits the seconds it returns before calling the next
	/// one.
	/// </summary>
	protected IEnumerator StartLevelActions()
    {
        int countActions = 0;
        float delay = 0;
        while (countActions != chainOfFuncts.Count)
        {
            delay = chainOfFuncts[countActions]();
            countActions++;
          yield return new WaitForSeconds(delay);
        }
        yield break;
    }

    /// <summary>
    /// Shows the hint hand at the given world position.
    /// </summary>
    void ShowHand(Vector3 pos)
    {
        hand.SetActive(true);
        hand.transform.position = pos;
    }
}
