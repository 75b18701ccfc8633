/*
 * While enabled, passes the level controller's ActivateHulk and DeactivateCostume events to the
 * inherited On_Activate and On_Deactivate handlers.
 */
using UnityEngine;

public class HulkCostumeOff : AItem
{
    void OnEnable()
    {
        C_LevelControllerOff.ActivateHulk += On_Activate;
        C_LevelControllerOff.DeactivateCostume += On_Deactivate;
    }

    void OnDisable()
    {
        C_LevelControllerOff.ActivateHulk -= On_Activate;
        C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
    }
}
