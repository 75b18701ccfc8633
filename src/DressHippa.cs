/*
 * Shows costume sprites on the character in response to C_LevelControllerOff events. Each Activate
 * handler enables every renderer in one of five Inspector-filled groups without touching the
 * others. Two activations in a row therefore leave both costumes visible until DeactivateCostume
 * disables all five groups.
 */
using UnityEngine;

public class DressHippa : MonoBehaviour
{

    public SpriteRenderer[] ironElements;
    public SpriteRenderer[] hulkElements;
    public SpriteRenderer[] spiderElements;
    public SpriteRenderer[] batElements;
    public SpriteRenderer[] superElements;


    private void Start()
    {

    }

    private void Update()
    {

    }

    /// <summary>
    /// Subscribed in OnEnable and removed in OnDisable, so each enable adds exactly one handler and
    /// a disabled object ignores the events.
    /// </summary>
    private void OnEnable()
    {
        C_LevelControllerOff.ActivateIron += ActivateIron;
        C_LevelControllerOff.ActivateHulk += ActivateHulk;
        C_LevelControllerOff.ActivateBat += ActivateBat;
        C_LevelControllerOff.ActivateSpider += ActivateSpider;
        C_LevelControllerOff.ActivateSuper += ActivateSuper;
        C_LevelControllerOff.DeactivateCostume += DectivateCostum;
    }

    private void OnDisable()
    {
        C_LevelControllerOff.ActivateIron -= ActivateIron;
        C_LevelControllerOff.ActivateHulk -= ActivateHulk;
        C_LevelControllerOff.ActivateBat -= ActivateBat;
        C_LevelControllerOff.ActivateSpider -= ActivateSpider;
        C_LevelControllerOff.ActivateSuper -= ActivateSuper;
        C_LevelControllerOff.DeactivateCostume -= DectivateCostum;
    }

    private void ActivateIron()
    {

        // An empty array does nothing; a null element throws, leaving the elements after it
        // untouched.
        foreach (var iron in ironElements)
        {
            iron.enabled = true;
        }
    }

    private void ActivateHulk()
    {

        foreach (var hulk in hulkElements)
        {
            hulk.enabled = true;
        }
    }

    private void ActivateSpider()
    {

        foreach (var spid in spiderElements)
        {
            spid.enabled = true;
        }
    }

    private void ActivateSuper()
    {

        foreach (var supr in superElements)
        {
            supr.enabled = true;
        }
    }

    private void ActivateBat()
    {

        foreach (var bat in batElements)
        {
            bat.enabled = true;
        }
    }


    /// <summary>
    /// Turns off all groups whichever one is showing, so it also covers the case where several were
    /// activated.
    /// </summary>
    private void DectivateCostum()
    {

        foreach (var iron in ironElements)
        {
            iron.enabled = false;
        }

        foreach (var hulk in hulkElements)
        {
            hulk.enabled = false;
        }
        foreach (var spid in spiderElements)
        {
            spid.enabled = false;
        }
        foreach (var supr in superElements)
        {
            supr.enabled = false;
        }
        foreach (var bat in batElements)
        {
            bat.enabled = false;
        }
    }
}
