/*
 * Hooks the inherited On_Activate handler to both ActivateIron events, only while this component
 * is enabled.
 */
using UnityEngine;

public class IronCostume : ItemListener
{
    void OnEnable()
    {
		DropPesonResiver.ActivateIron += On_Activate;
		TapablePers.ActivateIron += On_Activate; 
    }

    void OnDisable()
    {
		DropPesonResiver.ActivateIron -= On_Activate;
		TapablePers.ActivateIron -= On_Activate;
    }
}
