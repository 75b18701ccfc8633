public class BatMaskOff : AItem
{
	public BatMaskOff()
	{
	}

	/// <summary>
	/// Subscribing only while enabled keeps disabled masks deaf to activate and deactivate events.
	/// </summary>
	private void OnEnable()
	{
		C_LevelControllerOff.ActivateBatMask += this.On_Activate;
		C_LevelControllerOff.DeactivateMask += this.On_Deactivate;
	}

	private void OnDisable()
	{
		C_LevelControllerOff.ActivateBatMask -= this.On_Activate;
		C_LevelControllerOff.DeactivateMask -= this.On_Deactivate;
	}
}
