/*
 * Routes ActivateIron and DeactivateCostume events from C_LevelControllerOff to the inherited
 * handlers, only while enabled.
 */
using UnityEngine;

public class IronCostumeOff : AItem
{
	void OnEnable()
	{
		C_LevelControllerOff.ActivateIron += On_Activate;
		C_LevelControllerOff.DeactivateCostume += On_Deactivate;
	}

	void OnDisable()
	{
		C_LevelControllerOff.ActivateIron -= On_Activate;
		C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
	}
}
