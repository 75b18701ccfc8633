/*
 * While enabled, sends the super-activation events from two sources to the inherited activation
 * handler.
 */
using UnityEngine;

public class SuperCostume : ItemListener
{
    void OnEnable()
    {
        DropPesonResiver.ActivateSuper += On_Activate;
        TapablePers.ActivateSuper += On_Activate;
    }

    void OnDisable()
    {
        DropPesonResiver.ActivateSuper -= On_Activate;
        TapablePers.ActivateSuper -= On_Activate;
    }
}
