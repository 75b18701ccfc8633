/*
 * Plays a particle effect and an optional line toward a target for a set time. Start decides once
 * whether particles are shown. Activate fires only at targets to the right, while
 * ActivateSuperFight fires at any target. Both turn on the object, set Active so that Update aims
 * it at the target each frame, and schedule Deactivate after the delay. Deactivate clears Active,
 * collapses and hides the line, and stops the particles.
 */
using UnityEngine;
using System;

public class ParticleWeapon : MonoBehaviour
{
    public ParticleSystem Particles;
	private Transform target;
    private LineRenderer line;
    private bool Active = false;
    /// <summary>
    /// True only outside all-fight mode when the current hero is SuperHippa; in that case particles
    /// are never played.
    /// </summary>
    private bool isSuperhero = true;

    void Start()
    {
        if (!C_Game_Controller.Instance.isAllFight)
        {
            if (!C_Game_Controller.Instance.currentHero.Equals(Heroes.SuperHippa))
            {
                isSuperhero = false;
            }
        }
        else
        {
            isSuperhero = false;
        }
    }

    public void Activate(Transform _destanation, float delay, float lengh)
    {
        gameObject.SetActive(true);
        target = _destanation;
        line = GetComponent<LineRenderer>();
        // For a target at or left of the weapon, the object is enabled but nothing plays and no
        // Deactivate is scheduled.
        if (_destanation.position.x > transform.position.x)
        {
            Active = true;
            if (!isSuperhero)
            {
                Particles.Play();
            }
            if (line != null)
            {
                float dist = Vector3.Distance(transform.position, target.position);
                // The end point lies on the z axis at lengh times the distance; for example, lengh
                // 0.5 and distance 8 give (0, 0, 4).
                Vector3 pos = new Vector3(0, 0, lengh) * dist;
                line.SetPosition(1, pos);
                line.enabled = true;
            }
            // Invoke looks the method up by its name string, so renaming Deactivate would silently
            // stop this call.
            Invoke("Deactivate", delay);
        }
    }

    public void ActivateSuperFight(Transform _destanation, float delay, float lengh)
    {
        gameObject.SetActive(true);
        target = _destanation;
        line = GetComponent<LineRenderer>();
        Active = true;
        if (!isSuperhero)
        {
            Particles.Play();
        }
        if (line != null)
        {
            float dist = Vector3.Distance(transform.position, target.position);
            Vector3 pos = new Vector3(0, 0, lengh) * dist;
            line.SetPosition(1, pos);
            line.enabled = true;
        }
        Invoke("Deactivate", delay);
    }

    public void Deactivate()
    {
        Active = false;
        if (line != null)
        {
            line.SetPosition(1, transform.position);
            line.enabled = false;
        }
        if (gameObject)
        {
            Particles.Stop();
        }
    }

    void StopDotweenAction()
    {
        DG.Tweening.DOTween.Clear();
    }

    void Update()
    {
        // Aiming runs only while Active, so the weapon stops turning once Deactivate runs.
        if ((Active) && (transform != null) && (target != null))
        {
            transform.LookAt(target);
        }
    }
}
