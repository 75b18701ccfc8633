/*
 * Sets ParalaxBack's speed in response to the hero road controller's static events, subscribing in
 * OnEnable and unsubscribing in OnDisable: 21 when faster, 10 when normal and 0 on stop.
 */
using UnityEngine;
using DG.Tweening;

public class ParalaxSpeedController : MonoBehaviour {

    public ParalaxBackground ParalaxBack;

    float backSpeed = 20f;
    float fastSpeed = 21f;
    float normalSpeed = 10f;

    protected virtual void OnEnable()
    {
        AHeroRoadController.SpeadFaster += SpeedFast;
        AHeroRoadController.SpeadNormalized += SpeadNormal;
        AHeroRoadController.SpeadStop += StopBack;
        AHeroRoadController.StopSpeedBack += StopSpeedAndBack;
    }

    protected virtual void OnDisable()
    {
        AHeroRoadController.SpeadFaster -= SpeedFast;
        AHeroRoadController.SpeadNormalized -= SpeadNormal;
        AHeroRoadController.SpeadStop -= StopBack;
        AHeroRoadController.StopSpeedBack -= StopSpeedAndBack;
    }

    void Unsubscribe()
    {
        // Removes the same four handlers as OnDisable.
        AHeroRoadController.SpeadFaster -= SpeedFast;
        AHeroRoadController.SpeadNormalized -= SpeadNormal;
        AHeroRoadController.SpeadStop -= StopBack;
        AHeroRoadController.StopSpeedBack -= StopSpeedAndBack;
    }

    void StopBack()
    {
        ParalaxBack.Movespeed = 0;
    }

    void StopSpeedAndBack()
    {
        // Runs the background backward at 20 for 0.2 s, moving CamPos back by about 4, then
        // returns to speed 10 going forward.
        ParalaxBack.Movespeed = backSpeed;
        ParalaxBack.goBack = true;
        DOVirtual.DelayedCall(0.2f, () =>
        {
            SpeadNormal();
            ParalaxBack.goBack = false;
        });
    }

    void SpeedFast()
    {
        ParalaxBack.Movespeed = fastSpeed;
    }

    void SpeadNormal()
    {
        ParalaxBack.Movespeed = normalSpeed;
    }
}
