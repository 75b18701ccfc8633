/*
 * Listens while enabled to C_LevelControllerOff: ActivateIronMask calls On_Activate and
 * DeactivateMask calls On_Deactivate.
 */
using UnityEngine;
using OBTAVEL;

public class IronMaskOff : AItem
{
    void OnEnable()
    {
        C_LevelControllerOff.ActivateIronMask += On_Activate;
        C_LevelControllerOff.DeactivateMask += On_Deactivate;
    }
    void OnDisable()
    {
        C_LevelControllerOff.ActivateIronMask -= On_Activate;
        C_LevelControllerOff.DeactivateMask -= On_Deactivate;
    }
}
