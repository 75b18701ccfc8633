/*
 * Keeps the shuttle's hit points and heart icons in step, and reacts to hits with sound, animation
 * and a single heal pickup per round. When health reaches zero it plays wreck particles, drifts
 * the shuttle toward deathPoint and ends the round through ShuttleGameManager. ShootAnim is
 * attached to GunController.GoShoot while the component is enabled. The three animation hooks are
 * empty here and left for subclasses.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;
using Spine.Unity;

public class ShuttleController : MonoBehaviour
{
    [SerializeField]
    private int healthPoints;
    [SerializeField]
    private GameObject[] healthDisplayed;
    [SerializeField]
    private ParticleSystem[] sparks;
    [SerializeField]
    private ParticleSystem[] flameParticles;
    [SerializeField]
    private Transform deathPoint;
    [SerializeField]
    private Heal heal;

    public SkeletonAnimation animator;
    
    protected float delay;
    protected bool shootInProcess;
    protected bool damageInProcess;

    public int HealthPoints
    {
        get
        {
            return healthPoints;
        }
        set
        {
            healthPoints = value;
        }
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so the static event only calls ShootAnim while
        // this component is enabled.
        GunController.GoShoot += ShootAnim;
    }

    private void OnDisable()
    {
       GunController.GoShoot -= ShootAnim;
    }
    
    public virtual void DamageAnim() { }
    public virtual void ShootAnim() { }
    public virtual void IdleAnim() { }

    public void Damage()
    {
        AudioController.PlaySound("Space-shap-trash", StreamGroup.FX, 0.4f);

        if (HealthPoints > 0) 
        {
            DamageAnim();
            DecreasHealthBar();
            // Uses the already decreased value as the index: going from 3 to 2 hides icon 2,
            // matching Heal, which shows icon HealthPoints - 1.
            healthDisplayed[HealthPoints].SetActive(false);
        }            

        // This is a separate check, so the hit that takes health from 1 to 0 also ends the game in
        // the same call.
        if (HealthPoints <= 0)
        {
            ShowParticles(sparks);
            ShowParticles(flameParticles, false);
            FlyAway();
            Singleton<ShuttleGameManager>.Instance.GameOver();
        }
    }

    private void ShowParticles(ParticleSystem[] ps, bool action = true)
    {
        for (int i = 0; i < ps.Length; i++)
        {
            if (action) { ps[i].gameObject.SetActive(true); }
            else { ps[i].Stop(); }
        }
    }

    private void FlyAway()
    {        
        // Both tweens run for 30 seconds, so the wreck drifts slowly off toward deathPoint while
        // the result is shown.
        transform.DORotate(new Vector3(0f, 0f, 200f), 30f, RotateMode.Fast);
        transform.DOMove(deathPoint.position, 30f).SetEase(Ease.Linear);
    }

    public void Heal() 
    {
        // Only a living shuttle below the cap of 3 is healed; 2 becomes 3 and shows icon 2 again.
        if (healthPoints > 0 && healthPoints < 3)
        {
            HealthPoints = HealthPoints + 1;
            healthDisplayed[HealthPoints - 1].SetActive(true);
        }      
    }

    private void DecreasHealthBar()
    {
        if (healthPoints > 0)
        {
            healthPoints -= 1;

            // The flag lives on the manager and is reset in its Start, so at most one heal pickup
            // spawns per round.
            if (!Singleton<ShuttleGameManager>.Instance.HealSpawned)
            {
                Singleton<ShuttleGameManager>.Instance.HealSpawned = true;
                Instantiate(heal.gameObject, Vector3.zero, Quaternion.identity);
            }
        }
    }
}
