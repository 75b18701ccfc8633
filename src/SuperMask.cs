/*
 * While enabled, sends the super-mask activation events from two sources to the inherited
 * activation handler.
 */
using UnityEngine;

public class SuperMask : ItemListener
{
    void OnEnable()
    {
        DropPesonResiver.ActivateSuperMask += On_Activate;
        TapablePers.ActivateSuperMask += On_Activate;
    }

    void OnDisable()
    {
        DropPesonResiver.ActivateSuperMask -= On_Activate;
        TapablePers.ActivateSuperMask -= On_Activate;
    }
}
