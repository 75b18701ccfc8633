/*
 * Calls On_Deactivate when C_LevelControllerOff raises the Hulk or Spider mask event, and
 * On_Activate on DeactivateMask, but only while this component is enabled.
 */
using UnityEngine;

public class HideHeadOff : AItem
{
    private void OnEnable()
    {

        C_LevelControllerOff.ActivateHulkMask += On_Deactivate;
        C_LevelControllerOff.ActivateSpiderMask += On_Deactivate;
        C_LevelControllerOff.DeactivateMask += On_Activate;
    }

    private void OnDisable()
    {
        C_LevelControllerOff.ActivateHulkMask -= On_Deactivate;
        C_LevelControllerOff.ActivateSpiderMask -= On_Deactivate;
        C_LevelControllerOff.DeactivateMask -= On_Activate;
    }

}
