/*
 * Marks a game object as an obstacle of one Type and routes close and far hits to the matching
 * sibling component, such as Krater, KranScript or LukScript. The first hit of either kind sets
 * isPickedUp and raises the static AskFarHit, ActFarHit or ActCloseHit callbacks, so these fire
 * once per instance; later hits still run the per-type action. Boss types raise OnBossHit instead
 * of spawning a star. PlayStar takes a star from PoolManager and tweens it to the object named
 * posMoveStars, which Start looks up, so the scene must contain it.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL.Audio;
using OBTAVEL;
public class Obsticle : MonoBehaviour
{

    public type Type;
    [HideInInspector]
    public LayerMask LayerMask = -5;

    public static Callback1 ActCloseHit;
    public static Callback1 ActFarHit;
	public static Callback AskCloseHit;
	public static Callback AskFarHit;
    public delegate void Callback(Vector3 position);
    public delegate void Callback1();

    [HideInInspector]
    public bool IsHeroNear;
    [HideInInspector]
    public bool CloseHit;

    Transform posMoveStar;
    GameObject star;
    bool isPickedUp;

    public enum type { Meteor, Krater, Kran, Luk, Spider, Boss, WaterBoss, CleshEgg }

    public static event Callback1 OnBossHit;

    void Start() {
        posMoveStar = GameObject.Find("posMoveStars").transform;
        // Only Meteor, Krater, Luk, Boss and CleshEgg are flagged for close hits; Kran, Spider and
        // WaterBoss keep CloseHit false.
        switch (Type)
        {
            case type.Meteor:
            case type.Krater:
            case type.Luk:
                CloseHit = true;
                break;
            case type.Boss:
                CloseHit = true;
                break;
            case type.CleshEgg:
                CloseHit = true;
                break;
        }
    }

    protected virtual void OnEnable()
    {
        
    }

    protected virtual void OnDisable()
    {
        
    }

    /// <summary>
    /// A Spider obstacle starts falling as soon as the hero is marked near.
    /// </summary>
    public void SetNearMark()
    {
        IsHeroNear = true;

        if(Type == type.Spider)
            gameObject.GetComponent<SpiderScr>().Fall();
    }

    /// <summary>
    /// A Kran with a KranScript aims far shots at its own shoot point; all other cases use this
    /// object's transform.
    /// </summary>
    public Transform GetPositionForAFarShot()
    {
        switch(Type)
        {
            case type.Kran:
                KranScript kran = gameObject.GetComponent<KranScript>();
                if(kran != null) return kran.GetFarShootPos();
            break;
        }

        return transform;
    }

    public void FarHitActionPrepare()
    {
        if(!isPickedUp)
        {
            isPickedUp = true;
			// Listeners get the world position of the far-shot target before ActFarHit fires.
			if (AskFarHit != null) {
				AskFarHit (GetPositionForAFarShot ().position);
			}
            if (ActFarHit != null)
                ActFarHit();
        }

        // A Kran runs Prepare on every call, not only the first.
        switch (Type)
        {
            case type.Kran:
                gameObject.GetComponent<KranScript>().Prepare();
                break;
        }
    }

    public void FarHitAction()
    {
        switch (Type)
        {
            case type.Meteor:
                PlayStar();
                gameObject.GetComponent<Metor>().CrashMeteor(false);
                break;
            case type.Krater:
                PlayStar();
                gameObject.GetComponent<Krater>().Explode();
                break;
            case type.Kran:
                PlayStar();
                gameObject.GetComponent<KranScript>().Close();
                break;
        }
    }

    public void CloseHitAction()
    {
        if (!isPickedUp)
        {
            isPickedUp = true;
            if (ActCloseHit != null)
                ActCloseHit();
        }

        switch (Type)
        {
            case type.Krater:
                PlayStar();
                gameObject.GetComponent<Krater>().Explode();
                break;
            case type.Kran:
                PlayStar();
                gameObject.GetComponent<KranScript>().Close();
                break;
            case type.Luk:
                PlayStar();
                gameObject.GetComponent<LukScript>().Close();
                break;
            // Boss reuses the Krater explosion and then notifies OnBossHit.
            case type.Boss:
                gameObject.GetComponent<Krater>().Explode();
                if (OnBossHit != null)
                    OnBossHit();
                break;
            case type.WaterBoss:
                // Disabling the collider stops the water boss from being hit again.
                gameObject.GetComponent<Collider2D>().enabled = false;
                if (OnBossHit != null)
                    OnBossHit();
                break;
        }
    }

    public void PlayStar()
    {
        AudioController.Play("Star").Start();

        Vector3 pos = gameObject.transform.position;
        pos.y += 2f;
        // The star spawns 2 units above the obstacle; if the pool gives no StarResult,
        // StarResult_d1 is tried, and the tween moves it to posMoveStars over 2 seconds.
        star = PoolManager.GetObject("StarResult", pos);
        star = star == null ? PoolManager.GetObject("StarResult_d1", pos) : star;
        star.transform.DOMove(posMoveStar.position, 2);
    }

    void WinAct()
    {
        // Bosses are not destroyed here.
        if (Type != type.Boss && Type != type.WaterBoss)
        {
            Destroy(gameObject);
        }
    }


}
