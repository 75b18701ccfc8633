/*
 * While enabled, passes both ActivateHulk events to the inherited On_Activate handler, and
 * unsubscribes when disabled.
 */
using UnityEngine;

public class HulkCostume : ItemListener
{
    void OnEnable()
    {
        DropPesonResiver.ActivateHulk += On_Activate;
        TapablePers.ActivateHulk += On_Activate;
    }

    void OnDisable()
    {
        DropPesonResiver.ActivateHulk -= On_Activate;
        TapablePers.ActivateHulk -= On_Activate;
    }
}
