/*
 * Calls AItem's On_Deactivate when any of C_LevelControllerOff's five costume activation events
 * fires, and On_Activate when DeactivateCostume fires. Handlers are attached in OnEnable and
 * detached in OnDisable, so a disabled item stops reacting.
 */
using UnityEngine;

public class HideBodyOff : AItem
{
    private void OnEnable()
    {
        C_LevelControllerOff.ActivateIron += On_Deactivate;
        C_LevelControllerOff.ActivateHulk += On_Deactivate;
        C_LevelControllerOff.ActivateSpider += On_Deactivate;
        C_LevelControllerOff.ActivateBat += On_Deactivate;
        C_LevelControllerOff.ActivateSuper += On_Deactivate;
        C_LevelControllerOff.DeactivateCostume += On_Activate;
    }

    private void OnDisable()
    {
        C_LevelControllerOff.ActivateIron -= On_Deactivate;
        C_LevelControllerOff.ActivateHulk -= On_Deactivate;
        C_LevelControllerOff.ActivateSpider -= On_Deactivate;
        C_LevelControllerOff.ActivateSuper -= On_Deactivate;
        C_LevelControllerOff.ActivateBat -= On_Deactivate;
        C_LevelControllerOff.DeactivateCostume -= On_Activate;
    }

}
