/*
 * While enabled, sends one controller's super-activation and costume-deactivation events to the
 * inherited activate and deactivate handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperCostumeOff : AItem
{
    void OnEnable()
    {
        C_LevelControllerOff.ActivateSuper += On_Activate;
        C_LevelControllerOff.DeactivateCostume += On_Deactivate;
    }

    void OnDisable()
    {
        C_LevelControllerOff.ActivateSuper -= On_Activate;
        C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
    }
}
