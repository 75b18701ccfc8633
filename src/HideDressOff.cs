/*
 * Calls AItem's On_Deactivate on any of C_LevelControllerOff's Bat, Iron, Hulk, Spider or Super
 * activation events, and On_Activate on DeactivateCostume. Handlers are attached while enabled and
 * removed in OnDisable, so a disabled dress ignores costume changes.
 */
using UnityEngine;

public class HideDressOff : AItem
{
    private void OnEnable()
    {
        C_LevelControllerOff.ActivateBat += On_Deactivate;
        C_LevelControllerOff.ActivateIron += On_Deactivate;
        C_LevelControllerOff.ActivateHulk += On_Deactivate;
        C_LevelControllerOff.ActivateSpider += On_Deactivate;
        C_LevelControllerOff.ActivateSuper += On_Deactivate;
        C_LevelControllerOff.DeactivateCostume += On_Activate;
    }

    private void OnDisable()
    {
        C_LevelControllerOff.ActivateBat -= On_Deactivate;
        C_LevelControllerOff.ActivateIron -= On_Deactivate;
        C_LevelControllerOff.ActivateHulk -= On_Deactivate;
        C_LevelControllerOff.ActivateSpider -= On_Deactivate;
        C_LevelControllerOff.ActivateSuper -= On_Deactivate;
        C_LevelControllerOff.DeactivateCostume -= On_Activate;
    }
}
