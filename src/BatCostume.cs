/*
 * Item listener that connects On_Activate to the ActivateBat events of DropPesonResiver and
 * TapablePers while enabled.
 */
using UnityEngine;

public class BatCostume : ItemListener
{
    void	OnEnable()
    {
        DropPesonResiver.ActivateBat += On_Activate;
        TapablePers.ActivateBat += On_Activate;
    }

    void	OnDisable()
    {
        DropPesonResiver.ActivateBat -= On_Activate;
        TapablePers.ActivateBat -= On_Activate;
    }
}
