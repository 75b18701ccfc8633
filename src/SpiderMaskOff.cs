using UnityEngine;

public class SpiderMaskOff : AItem
{
	void OnEnable ()
	{
		C_LevelControllerOff.ActivateSpiderMask += On_Activate;
		C_LevelControllerOff.DeactivateMask += On_Deactivate;
	}

	void OnDisable()
	{
		C_LevelControllerOff.ActivateSpiderMask -= On_Activate;
		C_LevelControllerOff.DeactivateMask -= On_Deactivate;
	}
}
