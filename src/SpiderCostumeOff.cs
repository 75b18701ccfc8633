/*
 * While enabled, handles C_LevelControllerOff's ActivateSpider and DeactivateCostume events, and
 * unsubscribes on disable.
 */
using UnityEngine;

public class SpiderCostumeOff : AItem
{
	void OnEnable ()
	{
		C_LevelControllerOff.ActivateSpider += On_Activate;
		C_LevelControllerOff.DeactivateCostume += On_Deactivate;
	}

	void OnDisable()
	{
		C_LevelControllerOff.ActivateSpider -= On_Activate;
		C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
	}
}
