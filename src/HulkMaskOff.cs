/*
 * While enabled, links the level controller's Hulk-mask activate and mask-deactivate events to
 * On_Activate and On_Deactivate.
 */
using UnityEngine;

public class HulkMaskOff : AItem
{
	private void OnEnable()
	{
		C_LevelControllerOff.ActivateHulkMask += On_Activate;
		C_LevelControllerOff.DeactivateMask += On_Deactivate;
	}

	private void OnDisable()
	{
		C_LevelControllerOff.ActivateHulkMask -= On_Activate;
		C_LevelControllerOff.DeactivateMask -= On_Deactivate;
	}
}
