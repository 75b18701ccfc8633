/// <summary>
/// While enabled, runs On_Activate and On_Deactivate when C_LevelControllerOff raises
/// ActivateBatMask and DeactivateMask, and detaches both handlers when disabled.
/// </summary>
public class BatMaskOff : AItem
{
	private void OnEnable()
	{
		C_LevelControllerOff.ActivateBatMask += On_Activate;
		C_LevelControllerOff.DeactivateMask += On_Deactivate;
	}

	private void OnDisable()
	{
		C_LevelControllerOff.ActivateBatMask -= On_Activate;
		C_LevelControllerOff.DeactivateMask -= On_Deactivate;
	}
}
