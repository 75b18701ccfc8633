/*
 * Turns on its object, plays the particles and stops them after the delay through a DOTween
 * delayed call; the object itself stays active.
 */
using UnityEngine;
using DG.Tweening;

public class ParticleWeapoonAllFight : MonoBehaviour {

    public ParticleSystem Particles;

    public void Activate(float delay)
    {
        gameObject.SetActive(true);
        Particles.Play();
        DOVirtual.DelayedCall(delay, () => Particles.Stop());
    }
}
