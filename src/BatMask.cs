public class BatMask : ItemListener
{
	public BatMask()
	{
	}

	/// <summary>
	/// Subscribes only while enabled, so a disabled mask ignores both activation events.
	/// </summary>
	private void OnEnable()
	{
		DropPesonResiver.ActivateBatMask += this.On_Activate;
		TapablePers.ActivateBatMask += this.On_Activate;
	}

	private void OnDisable()
	{
		DropPesonResiver.ActivateBatMask -= this.On_Activate;
		TapablePers.ActivateBatMask -= this.On_Activate;
	}
}
