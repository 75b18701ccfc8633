/*
 * Shows the item's sprite when DropPesonResiver or TapablePers raises ActivateIronMask, listening
 * only while enabled.
 */
using UnityEngine;
using OBTAVEL;

public class IronMask : ItemListener
{
    void OnEnable()
    {
        DropPesonResiver.ActivateIronMask += On_Activate;
        TapablePers.ActivateIronMask += On_Activate;
    }

    void OnDisable()
    {
        DropPesonResiver.ActivateIronMask -= On_Activate;
        TapablePers.ActivateIronMask -= On_Activate;
    }
}
