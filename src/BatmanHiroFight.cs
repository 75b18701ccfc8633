using DG.Tweening;
using System.Collections;
using UnityEngine;

public class BatmanHiroFight : AHeroFight
{
    public BatmanHiroFight()
    {
    }

    /// <summary>
    /// Special-move sequence. It is started and stopped by its string name, so renaming it silently
    /// breaks StopCoroutine("Huk2Play") in TearOffHuk and OnFinish.
    /// </summary>
    private IEnumerator Huk2Play()
    {
        this.particle = PoolManager.GetObject("TornadoBat", new Vector3(base.gameObject.transform.position.x - 0.3f, base.gameObject.transform.position.y));
        this.animatorSkeleton.state.SetAnimation(0, "superhuck_batman", false);
        // Read straight after SetAnimation, so this is the length of "superhuck_batman", and the
        // aura and boom wait for it to finish.
        float duration = this.animatorSkeleton.state.GetCurrent(0).Animation.Duration;
        yield return new WaitForSeconds(duration);
        this.Attack2Finished();
        this.particle2 = PoolManager.GetObject("AuraHitBat", new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y - 0.7f));
        OBTAVEL.AudioController.PlaySound("mt_boom_big", OBTAVEL.StreamGroup.FX, 1f, false);
        this.StandBack(false);
        yield break;
    }

    private void Start()
    {
        this.drag = base.gameObject.GetComponent<DragablePersAllFight>();
        this.lastTime = Time.fixedTime;
        this.startMousesPosition = this.mouses.transform.position;
    }

    /// <summary>
    /// The timer counts frames, not seconds, so the 50-frame return delay lasts about 0.83 s at 60
    /// fps and longer at lower frame rates.
    /// </summary>
    private void Update()
    {
        if (this.startTimer)
        {
            this.timer++;
        }
        if (this.timer >= 50)
        {
            this.StopTimer();
            this.canReturn = true;
        }
    }

    private void FixedUpdate()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            // Only a hero standing on its slot scans ahead, so a hero being dragged neither
            // attacks nor destroys.
            bool isStandOnPos = base.gameObject.GetComponentInParent<ColourController>().isStandOnPos;
            if (isStandOnPos)
            {
                // The ray starts 3 units ahead and 0.2 up and has no length limit, so it reports
                // the first collider anywhere to the right.
                RaycastHit2D raycastHit2D = Physics2D.Raycast(new Vector2(base.transform.position.x + 3f, base.transform.position.y + 0.2f), Vector2.right);
                if (raycastHit2D.collider != null)
                {
                    if (!this.destroyAll)
                    {
                        if (raycastHit2D.collider.gameObject.tag.Equals("Lava"))
                        {
                            this.StopTimer();
                            this.canReturn = false;
                            base.gameObject.GetComponentInParent<ColourController>().startHit = true;
                            this.hitdestination = raycastHit2D.collider.gameObject;
                            // Throttles auto-attacks to one per 0.2 s, which is at most 5 hits a
                            // second while lava stays ahead.
                            if (Time.fixedTime - this.lastTime >= this.timeInterval)
                            {
                                this.HitAllFight();
                                this.lastTime = Time.fixedTime;
                            }
                        }
                        else
                        {
                            // With no lava ahead the frame timer runs. After 50 frames canReturn
                            // is set, and a hero that was hitting goes back to its position.
                            this.StartTimer();
                            if (this.canReturn && base.gameObject.GetComponentInParent<ColourController>().startHit)
                            {
                                base.gameObject.GetComponentInParent<ColourController>().startHit = false;
                                this.ReturnParentInPosition();
                            }
                        }
                    }
                    // In destroy-all mode, every boss tag ahead is removed. Each such collider
                    // must carry AAllFightBossController, because GetComponent gives null
                    // otherwise.
                    if (this.destroyAll && (raycastHit2D.collider.gameObject.tag.Equals("Flower") || raycastHit2D.collider.gameObject.tag.Equals("Lava") || raycastHit2D.collider.gameObject.tag.Equals("Slime") || raycastHit2D.collider.gameObject.tag.Equals("Cloud") || raycastHit2D.collider.gameObject.tag.Equals("Water")))
                    {
                        raycastHit2D.collider.gameObject.GetComponent<AAllFightBossController>().DestroyHimself();
                    }
                }
            }
        }
    }

    private void StopTimer()
    {
        this.timer = 0;
        this.startTimer = false;
    }

    private void StartTimer()
    {
        this.startTimer = true;
    }

    /// <summary>
    /// Paired with StandUpAndGoFight, which removes the same IDpos from the pause list and clears
    /// destroyAll.
    /// </summary>
    public override void SetDestroyAll()
    {
        this.destroyAll = true;
        AllFightController.Instance.AddPossInPause(this.IDpos);
    }

    public override void Hit()
    {
        // Resets the mouses to the hero first, so every tap starts a fresh flight from the hero.
        this.StopHit();
        // The hitInProcess guard keeps rapid taps from restarting the hit animation mid-swing.
        if (!this.hitInProcess)
        {
            this.hitInProcess = true;
            this.animatorSkeleton.state.SetAnimation(0, "hit_batman", false);
            this.hitAnimDuration = this.animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            this.ResetHitState(this.hitAnimDuration);
        }
        if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("bt_2"))
        {
            OBTAVEL.AudioController.PlaySound("bt_2", OBTAVEL.StreamGroup.FX, 1f, false);
        }
        HeroParticleWeapons.Activate(Fight_Controller.tapPosition.transform, 1f, 2f);
        this.mouses.gameObject.SetActive(true);
        this.mouses.gameObject.transform.DOMove(Fight_Controller.tapPosition.transform.position, 1f, false);
        // Called by string name after the 1 s tween ends. CancelInvoke in OnFinish drops it if the
        // fight ends first.
        base.Invoke("LateDisabledMouses", 1f);
    }

    public override void StopHit()
    {
        HeroParticleWeapons.Deactivate();
        this.LateDisabledMouses();
    }

    public override void HitAllFight()
    {
        base.HitAllFight();
        if (!OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("bt_2"))
        {
            OBTAVEL.AudioController.PlaySound("bt_2", OBTAVEL.StreamGroup.FX, 1f, false);
        }
        HeroParticleWeapons.Activate(this.hitdestination.transform, 0.5f, 0.7f);
        if (!this.hitInProcess)
        {
            this.hitInProcess = true;
            this.animatorSkeleton.state.SetAnimation(0, "hit_batman", false);
            this.hitAnimDuration = this.animatorSkeleton.state.GetCurrent(0).Animation.Duration;
            this.ResetHitState(this.hitAnimDuration);
        }
    }

    public override void HitBulletAllFight()
    {
        base.Hit();
        this.bullet = PoolManager.GetObject("BulletBatman", new Vector2(base.transform.position.x + 0.3f, base.transform.position.y + 1.4f));
    }

    public override void StandUpAndGoFight()
    {
        if (C_Game_Controller.Instance.isAllFight)
        {
            AllFightController.Instance.DeletePossInPause(this.IDpos);
            DragablePersAllFight componentInParent = base.gameObject.GetComponentInParent<DragablePersAllFight>();
            componentInParent.candrug = true;
            this.destroyAll = false;
        }
    }

    public void WebOff()
    {
        this.WebOffMain();
    }

    private void LateDisabledMouses()
    {
        // An earlier tap's flight and its pending hide end here, so they do not reach a new one.
        base.CancelInvoke("LateDisabledMouses");
        this.mouses.gameObject.transform.DOKill();
        this.mouses.gameObject.transform.position = base.gameObject.transform.position;
        this.mouses.gameObject.SetActive(false);
    }

    public override void Huk2()
    {
        base.Huk2();
        // The tornado starts only when no aura, strip, web, stream or earlier special move is
        // active.
        bool canStartHuk = !this.auraIsactive && !this.hukInProcess && !this.stripInHero && !this.webInHero && !Fight_Controller.isStreamActive;
        if (canStartHuk)
        {
            this.hukInProcess = true;
            base.StartCoroutine("Huk2Play");
        }
    }

    public override void TearOffHuk()
    {
        base.StopCoroutine("Huk2Play");
        if (this.particle != null)
        {
            this.particle.SetActive(false);
        }
        if (this.particle2 != null)
        {
            this.particle2.SetActive(false);
        }
        OBTAVEL.Audio.AudioControllerBase.StopSound("mt_boom_big");
        base.TearOffHuk();
    }

    public override void OnFinish()
    {
        base.StopCoroutine("Huk2Play");
        // Cancels pending Invoke calls too, so LateDisabledMouses cannot fire after the fight
        // ends.
        base.StopAllCoroutines();
        base.CancelInvoke();
        base.OnFinish();
    }

    public GameObject mouses;

    private Vector3 startMousesPosition;

    private GameObject bullet;

    private bool destroyAll;

    private bool startHit;

    private float lastTime;

    private float timeInterval = 0.2f;

    private DragablePersAllFight drag;

    private int timer;

    private bool startTimer;

    private bool canReturn;

    private GameObject hitdestination;

    private GameObject particle;

    private GameObject particle2;
}
