/*
 * While enabled, sends one controller's super-mask activation and mask-deactivation events to the
 * inherited activate and deactivate handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperMaskOff : AItem
{
    void OnEnable()
    {
        C_LevelControllerOff.ActivateSuperMask += On_Activate;
        C_LevelControllerOff.DeactivateMask += On_Deactivate;
    }

    void OnDisable()
    { 
        C_LevelControllerOff.ActivateSuperMask -= On_Activate;
        C_LevelControllerOff.DeactivateMask -= On_Deactivate;
    }
}
