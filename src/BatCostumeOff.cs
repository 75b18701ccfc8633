/*
 * Item that runs On_Activate on C_LevelControllerOff's ActivateBat and On_Deactivate on its
 * DeactivateCostume, subscribed only while enabled.
 */
using UnityEngine;

public class BatCostumeOff : AItem
{
    void    OnEnable()
    {
        C_LevelControllerOff.ActivateBat += On_Activate;
        C_LevelControllerOff.DeactivateCostume += On_Deactivate;
    }

    void    OnDisable()
    {
        C_LevelControllerOff.ActivateBat -= On_Activate;
        C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
    }
}
